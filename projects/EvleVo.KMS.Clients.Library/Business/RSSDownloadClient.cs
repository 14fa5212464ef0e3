/*
 * Downloads a feed over HTTP on a background thread, turns the bytes into text and reports the
 * outcome through events. BeginDownload creates a new RSSDownloadAsyncResult, points its CallBack
 * at AsyncCallback and starts it. The worker runs InnerDownload, fills XMLData, or HasError and
 * ErrorMsg, then calls back, and AsyncCallback raises RSSDownloadComplete or RSSDownloadError from
 * those fields. The encoding comes from the Content-Type charset, otherwise from the XML
 * declaration, with UTF-8 as the fallback. Callbacks and events run on the worker thread, not the
 * caller's.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;

namespace EvleVo.KMS.Clients.Business
{
    public class RSSDownloadClient
    {
        /// <summary>
        /// Holds the state of one download and owns its worker thread; the worker writes the result
        /// fields before invoking CallBack, so they are complete inside the callback.
        /// </summary>
        public class RSSDownloadAsyncResult
        {
            private MyAsyncCallback _callBack;
            public MyAsyncCallback CallBack
            {
                get { return _callBack; }
                set { _callBack = value; }
            }
            private IWebProxy _DefaultProxy;           
            public IWebProxy DefaultProxy
            {
                get { return _DefaultProxy; }
                set { _DefaultProxy = value; }
            }
            private string _XMLData;
            private string _DownLoadPath;
            private bool _hasError;
            private string _ErrorMsg;
            private Thread downloadThread;
            public bool HasError
            {
                get
                {
                    return _hasError;
                }
                set
                {
                    _hasError = value;
                }
            }
            public string ErrorMsg
            {
                get
                {
                    return _ErrorMsg;
                }
                set
                {
                    _ErrorMsg = value;
                }
            }
            public string DownLoadPath
            {
                get 
                { 
                    return _DownLoadPath; 
                }
                set 
                { 
                    _DownLoadPath = value; 
                }
            }
            public string XMLData
            {
                get
                {
                    return _XMLData;
                }
                set
                {
                    _XMLData = value;
                }
            }
            /// <summary>
            /// If an earlier thread of this object exists, the caller is blocked, polling every 100
            /// ms, until it has stopped or aborted. InnerDownload then starts on a new background,
            /// lowest-priority thread with the uri as its argument, so this returns without waiting
            /// for the download.
            /// </summary>
            public void BeginDownloadRSSData(string uri)
            {
                if (downloadThread != null)
                {
                    while ((downloadThread != null) && (downloadThread.ThreadState != ThreadState.Stopped) && (downloadThread.ThreadState != ThreadState.Aborted))
                    {
                        Thread.Sleep(100);
                    }
                    downloadThread = null;
                }
                if (downloadThread == null)
                {
                    downloadThread = new Thread(new ParameterizedThreadStart(InnerDownload));
                    downloadThread.IsBackground = true;
                    downloadThread.Priority = ThreadPriority.Lowest;
                    downloadThread.Start(uri);
                }
                else
                {
                    DownLoadPath = uri;
                    _hasError = true;
                    _ErrorMsg = "无法排列任务!";
                    DownloadComplete();
                }
                    
                
            }
            /// <summary>
            /// Invokes CallBack directly on the worker thread, so CallBack must be set before
            /// BeginDownloadRSSData; a null CallBack throws NullReferenceException here.
            /// </summary>
            private void DownloadComplete()
            {
                CallBack.Invoke(this);
            }
            /// <summary>
            /// startFlag is matched at offset 0, or at offsets 3 and 4; the first position of
            /// endFlag ends the header slice that is searched for an encoding attribute.
            /// </summary>
            private static byte[] startFlag = new byte[] { 0x3C, 0x3F };
            private static byte[] endFlag = new byte[] { 0x3F, 0x3E };
            /// <summary>
            /// With startFlag at offset 0, scans offsets 2 to 254 for endFlag, decodes the bytes
            /// before it as UTF-8 and reads encoding="..." there; encoding="ISO-8859-1" returns
            /// that encoding, while an unknown name makes GetEncoding throw and the scan moves on.
            /// With startFlag at offset 3, as after a UTF-8 byte order mark, a StreamReader set to
            /// detect byte order marks supplies CurrentEncoding. Arrays too short for the indexed
            /// bytes throw, and the caller's catch turns that into UTF-8.
            /// </summary>
            private System.Text.Encoding CheckXMLEncoding(byte[] data)
            {
                if (data[0] == startFlag[0] && data[1] == startFlag[1])//Check <?
                {
                    for (int i = 2; i < 255 && i < data.Length; i++)
                    {
                        if (data[i] == endFlag[0] && data[i + 1] == endFlag[1])
                        {
                            string xmlHeader = System.Text.Encoding.UTF8.GetString(data, 0, i);
                            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                                 @"encoding\=""(?<Encoding>[^""]+)""",
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                                System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace |
                                System.Text.RegularExpressions.RegexOptions.Compiled);
                            System.Text.RegularExpressions.Match mc = regex.Match(xmlHeader);
                            if (mc.Success)
                            {
                                try
                                {
                                    return System.Text.Encoding.GetEncoding(mc.Groups["Encoding"].Value);
                                }
                                catch
                                {
                                    continue;
                                }
                            }

                        }
                    }
                }
                else if (data[3] == startFlag[0] && data[4] == startFlag[1])//Check BOM
                {
                    using (MemoryStream stream = new MemoryStream(data))
                    {
                        using (StreamReader strD = new StreamReader(stream, true))
                        {
                            return strD.CurrentEncoding;
                        }
                    }
                }
                // Reached when neither prefix matches or no usable encoding attribute appears
                // within the first 255 bytes.
                return System.Text.Encoding.UTF8;
                
            }
            /// <summary>
            /// Worker-thread body: downloads the uri synchronously, decodes it, and ends its
            /// success branch and both catch branches with DownloadComplete.
            /// </summary>
            private void InnerDownload(object uriObj)
            {
                string uri = uriObj as string;
                _DownLoadPath = uri;
                try
                {
                    // SecurityProtocol is process-wide, so this affects every later
                    // ServicePointManager-based request in the process; if the platform rejects
                    // the value, the exception is ignored.
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                catch (Exception ex)
                {

                }
                
                System.Net.WebClient client = new System.Net.WebClient();
                try
                {
                    client.BaseAddress = uri;
                    client.Headers[HttpRequestHeader.UserAgent] = "EvleVo RSSAgent 1.0";
                    client.Headers[HttpRequestHeader.Accept] = "text/xml,*/*";
                }
                catch (Exception ex)
                { 
                
                }
                byte[] XMLDataArray = null;
                try
                {
                    XMLDataArray = client.DownloadData(uri);
                    Encoding encoding = System.Text.Encoding.UTF8;
                    // The Content-Type charset wins: for "text/xml; charset=utf-8" the regex
                    // captures utf-8. Without a charset the bytes go to CheckXMLEncoding, and
                    // without a Content-Type the encoding stays UTF-8. Any failure, such as a
                    // quoted or unknown charset name that GetEncoding rejects, also falls back to
                    // UTF-8.
                    try
                    {
                        string contentType = client.ResponseHeaders[HttpResponseHeader.ContentType];
                        if (!string.IsNullOrEmpty(contentType))
                        {
                            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"charset\s*\=\s*(?<Encoding>[^;]+)");
                            System.Text.RegularExpressions.Match mc = regex.Match(contentType);
                            if (mc.Success)
                            {
                                encoding = System.Text.Encoding.GetEncoding(mc.Groups["Encoding"].Value);
                            }
                            else
                            {
                                encoding = CheckXMLEncoding(XMLDataArray);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        encoding = System.Text.Encoding.UTF8;
                    }
                    using (MemoryStream ms = new MemoryStream(XMLDataArray))
                    {
                        ms.Position = 0;
                        // detectEncodingFromByteOrderMarks is true, so a byte order mark at the
                        // start of the data overrides the encoding chosen above.
                        using (StreamReader sr = new StreamReader(ms, encoding, true))
                        {
                            _XMLData = sr.ReadToEnd();
                        }
                    }

                    // Clears any error left by an earlier run of this object. Because
                    // DownloadComplete sits inside the try, an exception thrown by the callback
                    // lands in the catch blocks below, which set HasError and invoke the callback
                    // again.
                    HasError = false;
                    _ErrorMsg = string.Empty;
                    DownloadComplete();
                }
                catch (WebException ex)
                {
                    HasError = true;
                    // Any status other than ProtocolError or UnknownError gets the generic message, so the
                    // status-code mapping below is used only for those two.
                    if (ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.UnknownError)
                    {
                        
                        _ErrorMsg = "服务器返回未知状态";
                    }
                    else
                    {
                        // Only an HttpWebResponse carries a status code. NotFound and Gone share
                        // one message, BadRequest and BadGateway share another, and other codes
                        // get the default; without such a response the message carries the
                        // exception text and stack trace.
                        if (ex.Response as HttpWebResponse != null)
                        {
                            switch ((ex.Response as HttpWebResponse).StatusCode)
                            {
                                case HttpStatusCode.NotFound:
                                case HttpStatusCode.Gone:
                                    _ErrorMsg = "无效Url，目标不存在";
                                    break;
                                case HttpStatusCode.BadRequest:
                                    _ErrorMsg = "服务器内部错误";
                                    break;
                                case HttpStatusCode.BadGateway:
                                    _ErrorMsg = "服务器内部错误";
                                    break;
                                case HttpStatusCode.Unauthorized:
                                    _ErrorMsg = "服务器要求身份认证";
                                    break;
                                case HttpStatusCode.Forbidden:
                                    _ErrorMsg = "服务器拒绝访问";
                                    break;
                                default:
                                    _ErrorMsg = "服务器内部未知错误";
                                    break;
                            }
                        }
                        else
                        {
                            _ErrorMsg = "服务器内部错误\r\n" + ex.Message + "\r\n" + ex.StackTrace;
                        }
                    }
                    DownloadComplete();
                }
                catch (Exception ex)
                {
                    _hasError = true;
                    _ErrorMsg = ex.Message + "\r\n" + ex.StackTrace;
                    DownloadComplete();
                }

            }
           
        }

        public delegate void MyAsyncCallback(RSSDownloadAsyncResult ar);


        public event RSSDownloadCompleteHandle RSSDownloadComplete;
        public event RSSDownloadErrorHandle RSSDownloadError;

        /// <summary>
        /// Routes a finished result by HasError: success raises RSSDownloadComplete with the path
        /// and text, failure raises RSSDownloadError with the message. An outcome whose event has
        /// no subscribers raises nothing.
        /// </summary>
        private void AsyncCallback(RSSDownloadAsyncResult ar)
        {
            if ((RSSDownloadComplete != null) && (!ar.HasError))
            {
                RSSDownloadComplete(this, ar.DownLoadPath, ar.XMLData);
            }
            else if((RSSDownloadError != null) && (ar.HasError))
            {
                RSSDownloadError(this, ar.ErrorMsg);
            }
        }
        /// <summary>
        /// Only the newest result object is kept here; an earlier download keeps running on its own
        /// object and still raises events when it finishes.
        /// </summary>
        RSSDownloadAsyncResult RSSDar;

        /// <summary>
        /// Each call uses a fresh result object that has no earlier thread, so the wait loop in
        /// BeginDownloadRSSData never runs on this path, and overlapping calls download in
        /// parallel.
        /// </summary>
        public void BeginDownload(string uri) {
            RSSDar = new RSSDownloadAsyncResult();
            RSSDar.CallBack = AsyncCallback;
            RSSDar.BeginDownloadRSSData(uri);
        }
    }
}
