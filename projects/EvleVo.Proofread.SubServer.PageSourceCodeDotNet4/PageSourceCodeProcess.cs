/*
 * Fetches web pages over HTTP and HTTPS and returns their text or raw bytes, while limiting how
 * many requests run at once against each host. The public RequestWebServer overloads come in two
 * kinds. Some take a full Uri and return a status code with the page in an out parameter. Others
 * take a string, add a scheme if needed, call a Uri overload with the configured timeout, and
 * return the page or an empty string. Each Uri overload takes a slot from CreateSemaphoreResource,
 * builds the query or body, sends through CreatRequest and CreateResponse, reads with
 * GetResponseByte, mostly decodes with GetHtml, and releases the slot in a finally. The static
 * constructor reads the settings once and sets up ServicePointManager for the process, and both
 * apply to every call.
 */
using System.Net;
using System.Security.Principal;
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Collections.Specialized;
using System.Threading;
using System.Collections.Generic;
using System.Web;
using OpenQA.Selenium.PhantomJS;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using System.Threading.Tasks;
using System.Configuration;
using OpenQA.Selenium.Remote;
using System.Security.AccessControl;
namespace EvleVo.Proofread.SubServer.PageSourceCodeDotNet4
{
    /// <summary>
    /// Every member is static. The class has no instance state, so all callers in the process share
    /// the settings, the default cookie container and the named per-host semaphores.
    /// </summary>
    public class PageSourceCodeProcess
    {
        /// <summary>
        /// Method names are compared after the caller's value is upper-cased, so "get" or "Post"
        /// match these. Any other verb makes the Uri overloads return 1 without sending anything.
        /// </summary>
        public const string GETMETHOD = "GET";
        public const string POSTMETHOD = "POST";

        /// <summary>
        /// Used for each pair when a query or body starts from nothing; the trailing '&amp;' of the
        /// last pair is cut off afterwards. Example: pairs (a,1),(b,2) give "a=1&amp;b=2&amp;" and
        /// then "a=1&amp;b=2".
        /// </summary>
        private const string FORMATSTR1 = "{0}={1}&";
        /// <summary>
        /// Used instead of FORMATSTR1 when the URI already has a query, so new pairs follow the
        /// existing ones, each with a leading '&amp;'.
        /// </summary>
        private const string FORMATSTR2 = "&{0}={1}";
        /// <summary>
        /// The string overloads compare these against the lower-cased input, so the constants must
        /// stay lower-case.
        /// </summary>
        private const string HTTPPREFIX = "http://";
        private const string HTTPSPREFIX = "https://";
        /// <summary>
        /// Request timeout in milliseconds for the string overloads and the multipart post. The
        /// static constructor replaces it from DEFAULT_TIMEOUT and raises anything below 5000 to
        /// 5000. The default of 900000 ms is 15 minutes.
        /// </summary>
        private static readonly int DEFAULTTIMEOUT = 900000;

        /// <summary>
        /// Number of requests that may run at the same time against one host. It is used as both
        /// the initial and the maximum count of each named semaphore. It is read from
        /// MAX_HOST_THREAD, defaults to 5, and is never below 1.
        /// </summary>
        private static readonly int MAX_HOST_THREAD;

        /// <summary>
        /// Shared cookie jar for the string overloads that take no CookieContainer. Cookies set by
        /// one such call are sent by later ones to matching hosts.
        /// </summary>
        private static CookieContainer _cookieContainer = new CookieContainer();        
        /// <summary>
        /// File to which failures are appended, and directory into which fetched pages are written.
        /// Both stay empty if the setting is missing.
        /// </summary>
        private static string pageSourceCodeRecordExceptionPath = string.Empty;
        private static string pageSourceCodeRecordHtmlPath = string.Empty;
        /// <summary>
        /// Single switch for both the exception log and the saved HTML. It is false unless the
        /// isRecordException setting parses as true.
        /// </summary>
        private static bool isRecordExceptionLocation = false;
        /// <summary>
        /// Sent as the User-Agent header by CreatRequest and DoRequest.
        /// </summary>
        private static string agent = @"Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/55.0.2883.87 Safari/537.36";

        /// <summary>
        /// Runs once, before the class is first used. No configuration error escapes it: a missing
        /// or bad setting leaves that value at its default.
        /// </summary>
        static PageSourceCodeProcess()
        {
            #region 读取配置文件
            try
            {
                // The three reads share one try, so a missing key (Trim on null throws) or an
                // unparsable bool stops every read after it. Example: a missing
                // PageSourceCodeRecordExceptionPath leaves the HTML path empty and logging off,
                // even if those two keys exist.
                pageSourceCodeRecordExceptionPath = System.Configuration.ConfigurationManager.AppSettings["PageSourceCodeRecordExceptionPath"].Trim();
                pageSourceCodeRecordHtmlPath = System.Configuration.ConfigurationManager.AppSettings["PageSourceCodeRecordHtmlPath"].Trim();
                isRecordExceptionLocation = bool.Parse(System.Configuration.ConfigurationManager.AppSettings["isRecordException"].Trim());
            }
            catch { }
            finally
            {
                // These settings are process-wide and apply whether or not the settings above
                // loaded. They allow up to 1024 connections per endpoint, offer TLS 1.2 as the
                // only protocol, and send every certificate check to CheckValidationResult.
                ServicePointManager.DefaultConnectionLimit = 1024;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
            }

            try
            {
                int _temp;
                // TryParse returns false for a missing key, so the default of 5 applies. The catch
                // covers errors raised by ConfigurationManager itself.
                if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings["MAX_HOST_THREAD"], out _temp))
                {
                    MAX_HOST_THREAD = _temp;
                }
                else
                {
                    MAX_HOST_THREAD = 5;
                }
            }
            catch
            {
                MAX_HOST_THREAD = 5;
            }

            //900000
            try
            {
                int _temp;
                // Same pattern for the timeout: an absent or non-numeric DEFAULT_TIMEOUT gives
                // 900000.
                if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings["DEFAULT_TIMEOUT"], out _temp))
                {
                    DEFAULTTIMEOUT = _temp;
                }
                else
                {
                    DEFAULTTIMEOUT = 900000  ;
                }
            }
            catch
            {
                DEFAULTTIMEOUT = 900000;
            } 
            #endregion


            #region 参数下限校验
            // Lower bounds applied after parsing. The Semaphore constructor rejects a maximum
            // count below 1, so 0 or a negative limit becomes 1. A configured timeout of 3000
            // becomes 5000.
            if (MAX_HOST_THREAD < 1)
            {
                MAX_HOST_THREAD = 1;
            }

            if (DEFAULTTIMEOUT < 5000)
            {
                DEFAULTTIMEOUT = 5000;
            } 
            #endregion
        }

        /// <summary>
        /// Returns 0 once a response was read and decoded, and 1 for a verb other than GET or POST.
        /// Network failures and error status codes come out as exceptions from CreateResponse,
        /// after logging. The slot is taken before the try and released in the finally, so the
        /// early return 1 also gives it back. This overload sends without keep-alive, unlike most
        /// others.
        /// </summary>
        public static int RequestWebServer(Uri uri, NameValueCollection parameter, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                // Assigned first so the out parameter is set on every path, including return 1.
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    // For GET, the parameters become part of the URI. The rebuilt URI is then used
                    // for the request, the saved HTML file name and the log lines.
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    // For POST, the URI stays as it is and the parameters become a form-encoded
                    // body.
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                // Accept is passed as empty, so no Accept header is set.
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer);
                if (method == POSTMETHOD)
                {
                    // Must come before CreateResponse, because the body has to be written to the
                    // request stream before the response is requested.
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                // A charset named by the server wins; the caller's encoding is only the fallback.
                html = GetHtml(encoding, response, buffer);
                // An I/O error while saving propagates to the caller, even though html is already
                // assigned.
                SaveHtml(uri, html);
                // SaveCookie ignores a null container and swallows its own failures, so cookie
                // problems never fail the call.
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }
        /// <summary>
        /// Sends a ready-made body string, encoded with the given encoding, as a form-encoded POST
        /// with keep-alive. Only POST is allowed, so GET also returns 1.
        /// </summary>
        public static int RequestWebServer(Uri uri, string PostData, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
               
                if (method == POSTMETHOD)
                {
                    postdata = encoding.GetBytes(PostData);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer,true);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }

        //为HTTPS修订的新方法
        public static int RequestWebServer(Uri uri, NameValueCollection parameter, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html, bool isHttps)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer, true);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }

        /// <summary>
        /// Installed for the whole process by the static constructor. It accepts a certificate only
        /// when the platform found no SSL policy errors. A name mismatch, an untrusted chain or a
        /// missing certificate therefore makes the request fail with a WebException.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }


        /// <summary>
        /// List-of-pairs form. Unlike a NameValueCollection, the list keeps pair order and may hold
        /// the same key more than once; each pair is sent separately. Keep-alive is on; otherwise
        /// the flow and return codes match the first overload.
        /// </summary>
        public static int RequestWebServer(Uri uri, List<KeyValuePair<string, string>> parameter, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer,true);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }

        /// <summary>
        /// Like the previous overload, but the caller supplies the request headers.
        /// </summary>
        public static int RequestWebServer(Uri uri, List<KeyValuePair<string, string>> parameter, string method, WebHeaderCollection header, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer,true);
                // Replaces the whole header collection. That includes the Accept-Language entry
                // CreatRequest added and, because HttpWebRequest keeps User-Agent and Referer in
                // the same collection, those values too. Anything still wanted must be in header.
                request.Headers = header;
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }


        /// <summary>
        /// Returns the raw body bytes, the response headers and the final URI instead of decoded
        /// text. No charset detection happens and nothing is written to the HTML directory, but
        /// cookies are still stored. All three out values are null on the return 1 path.
        /// </summary>
        public static int RequestWebServer(Uri uri, List<KeyValuePair<string, string>> parameter, string method,
          WebHeaderCollection header, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out byte[] data, out WebHeaderCollection responseHead, out System.Uri responseUri)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);
            try
            {
                data = null;
                responseHead = null;
                responseUri = null;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer,true);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);
                data = buffer;
                responseHead = response.Headers;
                // The address after any redirects HttpWebRequest followed on its own, which can
                // differ from uri.
                responseUri = response.ResponseUri;
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }
        #region RequestWebServer 重载方法
        /// <summary>
        /// Uses the shared static cookie container, so cookies persist across calls made this way.
        /// </summary>
        public static string RequestWebServer(string uri, List<KeyValuePair<string, string>> parameter, string method, Encoding encoding)
        {
            return RequestWebServer(uri, parameter, method, _cookieContainer, encoding);
        }

        public static string RequestWebServer(string uri, List<KeyValuePair<string, string>> parameter, string method,
            CookieContainer cookieContainer, Encoding encoding)
        {
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            // Throws UriFormatException if the text is still not an absolute URI.
            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Same as the previous overload, but hands the headers to the overload that assigns them
        /// to the request.
        /// </summary>
        public static string RequestWebServer(string uri, List<KeyValuePair<string, string>> parameter, string method, WebHeaderCollection header,
            CookieContainer cookieContainer, Encoding encoding)
        {
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, header, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Plain GET with no parameters and the shared cookie container. Encoding.Default, the
        /// system's default code page, is used only when the response names no usable charset.
        /// </summary>
        public static string RequestWebServer(string uri)
        {
            return RequestWebServer(uri, new NameValueCollection(), GETMETHOD, Encoding.Default);
        }

        /// <summary>
        /// NameValueCollection variant of the entry point that uses the shared container.
        /// </summary>
        public static string RequestWebServer(string uri, NameValueCollection parameter, string method, Encoding encoding)
        {
            return RequestWebServer(uri, parameter, method, _cookieContainer, encoding);
        }

        public static string RequestWebServer(string uri, NameValueCollection parameter, string method,
            CookieContainer cookieContainer, Encoding encoding)
        {
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX)&&!uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Raw-body entry point. Any verb other than POST gets status 1 from the underlying
        /// overload, and so an empty string here.
        /// </summary>
        public static string RequestWebServer(string uri, string PostData, string method,
            CookieContainer cookieContainer, Encoding encoding)
        {
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, PostData, method, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// 带参照页的请求
        /// </summary>
        /// <param name="referer">参照页</param>
        public static string RequestWebServer(string uri, List<KeyValuePair<string, string>> parameter, string method, string referer,
            CookieContainer cookieContainer, Encoding encoding)
        {
            // Sends the given referer; an empty one sends no Referer header. Otherwise it matches
            // the list overload without a referer.
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, referer, cookieContainer, DEFAULTTIMEOUT, encoding, out html);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// 带参照页的请求
        /// </summary>
        /// <param name="referer">参照页</param>
        public static string RequestWebServer(string uri, NameValueCollection parameter, string method, string referer,
            CookieContainer cookieContainer, Encoding encoding)
        {
            // NameValueCollection counterpart of the referer overload above.
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, referer, cookieContainer, DEFAULTTIMEOUT, encoding, out html);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        //用于获取数据请求被重定向时返回最终地址
        public static string RequestWebServer(string uri, NameValueCollection parameter, string method,
            CookieContainer cookieContainer, Encoding encoding, out string returnUrl)
        {
            // Also reports through returnUrl the address the response finally came from. That
            // differs from the request address when redirects were followed, and is empty when the
            // call returns 1 before any response.
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html, out returnUrl);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        //为HTTPS修订的新方法
        public static string RequestWebServer(string uri, NameValueCollection parameter, string method,
            CookieContainer cookieContainer, Encoding encoding, bool isHttps)
        {
            UriTypeConverter uriconv = new UriTypeConverter();

            //这里专门为HTTPS做兼容
            if (!uri.StartsWith(HTTPSPREFIX, StringComparison.OrdinalIgnoreCase))
            {
                uri = HTTPSPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html, isHttps);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }
        #endregion

        #region  私有方法
        /// <summary>
        /// 重载加入重定向链接
        /// </summary>
        private static int RequestWebServer(Uri uri, NameValueCollection parameter, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html, out string returnUrl)
        {
            // Cleared before the semaphore wait, so the out value is defined on the return 1 path
            // as well.
            returnUrl = string.Empty;
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer, true);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);
                //返回URL地址
                if (response != null && response.ResponseUri != null && !string.IsNullOrEmpty(response.ResponseUri.OriginalString))
                {
                    returnUrl = response.ResponseUri.OriginalString;
                }

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }


        //新方法，增加两个参数returnUrl为重定向的URL，redirectUrl是返回的302的URL.
        public static string RequestWebServer(string uri, NameValueCollection parameter, string method,
            CookieContainer cookieContainer, Encoding encoding, out string returnUrl, out string redirectUrl)
        {
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, parameter, method, string.Empty, cookieContainer, DEFAULTTIMEOUT, encoding, out html, out returnUrl, out redirectUrl);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        //新方法，增加两个参数returnUrl为重定向的URL，redirectUrl是返回的302的URL.
        public static string RequestWebServer(string uri, CookieContainer cookieContainer, string referer,
            Encoding encoding, out string returnUrl, out string redirectUrl)
        {
            // GET-only shortcut with a referer. It passes an empty parameter collection, so the
            // URI goes out with only its own query.
            UriTypeConverter uriconv = new UriTypeConverter();
            if (!uri.ToLower().StartsWith(HTTPPREFIX) && !uri.ToLower().StartsWith(HTTPSPREFIX))
            {
                uri = HTTPPREFIX + uri;
            }

            Uri httpURI = new Uri(uri);
            string html = string.Empty;
            int result = RequestWebServer(httpURI, new NameValueCollection(), GETMETHOD, referer, cookieContainer, DEFAULTTIMEOUT, encoding, out html, out returnUrl, out redirectUrl);
            if (result == 0)
            {
                return html;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Like the returnUrl overload, but also reads the Location header and sends without
        /// keep-alive. HttpWebRequest follows redirects by default, so the response seen here comes
        /// after the last redirect. redirectUrl is therefore set only when that final response
        /// itself carries a Location header.
        /// </summary>
        private static int RequestWebServer(Uri uri, NameValueCollection parameter, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html, out string returnUrl, out string redirectUrl)
        {
            returnUrl = redirectUrl = string.Empty;
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postdata = null;
                method = method.ToUpper();
                if (method == GETMETHOD)
                {
                    uri = GetMethodQueryString(uri, parameter, encoding);
                }
                else if (method == POSTMETHOD)
                {
                    postdata = CreatPostData(parameter, encoding);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postdata, uri);
                }

                HttpWebResponse response = CreateResponse(uri, request);
                //返回URL地址
                if (response != null && response.ResponseUri != null && !string.IsNullOrEmpty(response.ResponseUri.OriginalString))
                {
                    returnUrl = response.ResponseUri.OriginalString;
                }
                //获取重定向链接
                if (response != null && response.Headers["Location"] != null)
                {
                    redirectUrl = response.Headers["Location"];
                }

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }

        /// <summary>
        /// Builds the request that every Uri overload sends. The timeout is in milliseconds, an
        /// empty referer or accept leaves that header unset, and keep-alive is off unless asked
        /// for. With a container attached, HttpWebRequest sends matching cookies and stores the
        /// reply's cookies on its own; a null container sends no stored cookies.
        /// </summary>
        private static HttpWebRequest CreatRequest(Uri uri, string method, int timeout, string referer, string accept, CookieContainer cookieContainer, bool keepAlive = false)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

            request.Method = method;
            request.Timeout = timeout;
            if (referer != "") request.Referer = referer;
            request.KeepAlive = keepAlive;
            request.UserAgent = agent;
            // Goes into the header collection, which the header overload later replaces as a
            // whole.
            request.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-CN,en-US;q=0.5");
            if (accept != "") request.Accept = accept;
            request.UserAgent = agent;
            if (cookieContainer != null)
            {
                request.CookieContainer = cookieContainer;
            }
            return request;
        }
        /// <summary>
        /// RequestWebServerByJson
        /// </summary>
        public static int RequestWebServerByJson(Uri uri, string postData, string method, string referer, CookieContainer cookieContainer, int timeOut, Encoding encoding, out string html)
        {
            // JSON post with keep-alive off. Only POST is accepted, and any other verb returns 1.
            // The body string is encoded with the caller's encoding, so callers should pass UTF-8
            // to match the charset named in the content type.
            Semaphore semaphoreResource = CreateSemaphoreResource(uri);

            try
            {
                html = string.Empty;
                HttpWebRequest request = null; byte[] postByte = null;
                method = method.ToUpper();
               
                if (method == POSTMETHOD)
                {
                    postByte = encoding.GetBytes(postData);
                }
                else
                {
                    return 1;
                }
                request = CreatRequest(uri, method, timeOut, referer, "", cookieContainer,false);
                if (method == POSTMETHOD)
                {
                    SetRequestForPost(request, postByte, uri, "application/json;charset=utf-8");
                    // DNT is sent on this path only.
                    request.Headers["DNT"] = "1";
                    // A compressed reply is decompressed before GetHtml reads it. GetHtml cannot use
                    // "gzip" or "deflate" as a charset and falls back to the caller's encoding.
                    request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                }
                HttpWebResponse response = CreateResponse(uri, request);

                byte[] buffer;
                buffer = GetResponseByte(uri, response);

                html = GetHtml(encoding, response, buffer);
                SaveHtml(uri, html);
                SaveCookie(cookieContainer, response);
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }
        /// <summary>
        /// 模拟从表单提交数据，以multipart/form-data格式组装数据提交
        /// </summary>
        /// <param name="uri">url地址</param>
        /// <param name="formFields">name/value</param>
        /// <param name="cookieContainer">cookie</param>
        /// <param name="html">result str</param>
        public static int RequestWebServerByformData(string uri, NameValueCollection formFields, CookieContainer cookieContainer, out string html)
        {
            // Repeats the per-host semaphore setup of CreateSemaphoreResource inline, including
            // the permission repair and the unnamed fallback. It then waits for a slot before the
            // try, so the finally releases only a slot that was taken. The string is parsed as
            // given, with no scheme added, so it must already be an absolute URI.
            Semaphore semaphoreResource = null;
            Uri httpURI = new Uri(uri);
            string semaphoreName = "RequestWebServer_" + httpURI.Host;

            try
            {
                semaphoreResource = new Semaphore(MAX_HOST_THREAD, MAX_HOST_THREAD, semaphoreName);
            }
            catch (UnauthorizedAccessException ex)
            {
                try
                {
                    semaphoreResource = Semaphore.OpenExisting(semaphoreName, SemaphoreRights.ReadPermissions | SemaphoreRights.ChangePermissions);
                    SemaphoreSecurity semaphoreSecurity = semaphoreResource.GetAccessControl();
                    string domainName = Environment.UserDomainName + "\\" + Environment.UserName;
                    SemaphoreAccessRule semaphoreAccessRule = new SemaphoreAccessRule(domainName, SemaphoreRights.Modify | SemaphoreRights.Synchronize, AccessControlType.Deny);

                    semaphoreSecurity.RemoveAccessRule(semaphoreAccessRule);
                    semaphoreAccessRule = new SemaphoreAccessRule(domainName, SemaphoreRights.Modify | SemaphoreRights.Synchronize, AccessControlType.Allow);
                    semaphoreSecurity.AddAccessRule(semaphoreAccessRule);
                    semaphoreResource.SetAccessControl(semaphoreSecurity);
                    semaphoreResource = Semaphore.OpenExisting(semaphoreName);
                }
                catch (UnauthorizedAccessException ex2)
                {
                    semaphoreResource = new Semaphore(MAX_HOST_THREAD, MAX_HOST_THREAD);
                }
            }

            if (semaphoreResource == null)
            {
                semaphoreResource = new Semaphore(MAX_HOST_THREAD, MAX_HOST_THREAD);
            }

            semaphoreResource.WaitOne();
            try
            {
                html = string.Empty;
                //新的post数据格式
                string boundary = "----------------------------" + System.DateTime.Now.Ticks.ToString("x");

                // The boundary is a run of dashes followed by the current tick count in hex, so it
                // changes with each call. The post always uses the configured timeout, no referer
                // and keep-alive.
                HttpWebRequest request = CreatRequest(httpURI, "POST", DEFAULTTIMEOUT, "", "", cookieContainer, true);

                request.ContentType = "multipart/form-data; boundary=" + boundary;

                MemoryStream memStream = new MemoryStream();

                byte[] boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                // Closing delimiter: the boundary followed by "--" ends the multipart body.
                byte[] boundaryBytes2 = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");

                // Each field opens with its own delimiter line, so the body starts with CRLF
                // before the first boundary. Example for field a=1 and boundary B: CRLF, --B,
                // CRLF, the Content-Disposition line naming a, a blank line, then 1; the closing
                // CRLF --B-- follows after the last field.
                string formDataTemplate = "\r\n--" + boundary +
                                             "\r\nContent-Disposition: form-data; name=\"{0}\";" +
                                             "\r\n\r\n{1}";
                //装载表单数据
                if (formFields != null)
                {
                    foreach (string key in formFields.Keys)
                    {
                        // formFields[key] joins several values of one key with commas, so a
                        // repeated key arrives as one field. Field text is always UTF-8.
                        string formItem = string.Format(formDataTemplate, key, formFields[key]);
                        byte[] formItemBytes = System.Text.Encoding.UTF8.GetBytes(formItem);
                        memStream.Write(formItemBytes, 0, formItemBytes.Length);
                    }
                }
                memStream.Write(boundaryBytes2, 0, boundaryBytes2.Length);
                // Must be set before the request stream is opened. It equals the full body length
                // because everything was written to memStream first.
                request.ContentLength = memStream.Length;
                byte[] requestData;
                try
                {
                    Stream requestStream = request.GetRequestStream();
                    try
                    {
                        //memStream.Position不知道什么时候变大，会导致data里面总有很多\0空值
                        memStream.Position = 0;
                        requestData = new byte[memStream.Length];
                        // A single Read fills the whole array, which holds for a MemoryStream
                        // positioned at 0.
                        memStream.Read(requestData, 0, requestData.Length);
                        memStream.Close();
                        requestStream.Write(requestData, 0, requestData.Length);
                    }
                    finally
                    {
                        if (requestStream != null) ((IDisposable)requestStream).Dispose();
                    }
                }
                catch (WebException exception)
                {
                    // Write failures are logged when logging is on and then rethrown. Both catch
                    // blocks do the same; the WebException one simply matches first.
                    if (isRecordExceptionLocation)
                    {
                        lock ("log")
                        {
                            System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + exception.Message + "\r\n" + uri.ToString() + "\r\n");
                            System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                        }
                    }
                    throw exception;
                }
                catch (Exception exception)
                {
                    if (isRecordExceptionLocation)
                    {
                        lock ("log")
                        {
                            System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + exception.Message + "\r\n" + uri.ToString() + "\r\n");
                            System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                        }
                    }
                    throw exception;
                }

                // Errors from GetResponse, including error status codes, are not logged here and
                // go straight to the caller. The outer finally still releases the slot.
                WebResponse webResponse = request.GetResponse();
                try
                {
                    Stream stream = webResponse.GetResponseStream();
                    // Without an encoding, StreamReader reads UTF-8 unless the body starts with a
                    // byte-order mark. The charset in the response headers is not consulted on
                    // this path.
                    StreamReader streamReader = new StreamReader(stream);
                    html = streamReader.ReadToEnd();
                }
                finally
                {
                    if (webResponse != null) ((IDisposable)webResponse).Dispose();
                }
                // Cookies from the reply stay in the attached container. This path does no
                // SaveCookie and no SaveHtml.
                return 0;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }

        /// <summary>
        /// Returns a semaphore on which the caller already holds one slot, and the caller must
        /// Release it exactly once, as each caller here does in a finally. The name depends only on
        /// the host, so all requests to one host share MAX_HOST_THREAD slots, and so does any
        /// process opening the same name. Example: with the default of 5, a sixth concurrent
        /// request to that host blocks in WaitOne, which has no timeout, until one finishes.
        /// </summary>
        public static Semaphore CreateSemaphoreResource(Uri uri)
        {
            #region semaphore

            Semaphore semaphoreResource = null;

            // Uri.Host excludes the port, so two ports on one host share a limit.
            string semaphoreName = "RequestWebServer_" + uri.Host;

            // When the name already exists, the constructor opens the existing semaphore and
            // ignores the counts passed, so the first creator's limit applies to everyone.
            try
            {
                //有读取的权限，不一定有创建权限.
                semaphoreResource = new Semaphore(MAX_HOST_THREAD, MAX_HOST_THREAD, semaphoreName);
            }
            catch (UnauthorizedAccessException ex)  //“RequestWebServer”已被用作另一种同步对象的名称。
            {
                // Reached when the semaphore exists but this account may not open it. It is opened
                // with only the rights needed to edit its access list. A deny rule for this user
                // is removed, an allow rule is added, and the semaphore is opened again with full
                // access. Synchronize is the right WaitOne needs, and Modify the one Release
                // needs.
                try
                {
                    //有读取的权限，不一定有创建权限.
                    //如果信号量存在，是可以OpenExisting的，只是这个用户没有打开这个信号量的权限，有权限的操作是，如果不存在，使用new 创建，如果存在就报错，需要增加供其他用户访问权限。
                    semaphoreResource = Semaphore.OpenExisting(semaphoreName,
                        SemaphoreRights.ReadPermissions | SemaphoreRights.ChangePermissions);
                    SemaphoreSecurity semaphoreSecurity = semaphoreResource.GetAccessControl(); //先取出原来的权限

                    string domainName = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
                    SemaphoreAccessRule semaphoreAccessRule =
                        new SemaphoreAccessRule(domainName, SemaphoreRights.Modify | SemaphoreRights.Synchronize, AccessControlType.Deny);
                    semaphoreSecurity.RemoveAccessRule(semaphoreAccessRule);

                    semaphoreAccessRule =
                        new SemaphoreAccessRule(domainName, SemaphoreRights.Modify | SemaphoreRights.Synchronize, AccessControlType.Allow);
                    semaphoreSecurity.AddAccessRule(semaphoreAccessRule);

                    semaphoreResource.SetAccessControl(semaphoreSecurity);   //给现在的用户添加权限   
                    semaphoreResource = Semaphore.OpenExisting(semaphoreName);//现在可以打开信号量了
                }
                catch (UnauthorizedAccessException ex2)
                {
                    // If even that is refused, an unnamed semaphore private to this call is used,
                    // shared with no other request.
                    semaphoreResource = new Semaphore(MAX_HOST_THREAD, MAX_HOST_THREAD);
                }
            }

            if (semaphoreResource == null)
            {
                semaphoreResource = new Semaphore(MAX_HOST_THREAD, MAX_HOST_THREAD);
            }

            semaphoreResource.WaitOne(); //当请求WaitOnce时，对线程进行限制
            return semaphoreResource;

            #endregion
        }

        /// <summary>
        /// 对字符串进行UrlEncode编码
        /// </summary>
        /// <param name="content"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string Encode(string content, Encoding encoding)
        {
            // With an encoding, the text is URL-encoded in it; for example, "a b&c" with UTF-8
            // becomes "a+b%26c". With null, the text passes through unencoded, so an '&' or '='
            // inside a value would split it into extra pairs.
            if (encoding != null)
            {
                return HttpUtility.UrlEncode(content, encoding);
            }
            else
                return content;

        }

        /// <summary>
        /// Builds a form-encoded body from the pairs in list order and turns the whole string into
        /// bytes. Null or empty input gives an empty array, which SetRequestForPost sends with
        /// ContentLength 0. A null encoding leaves the text unencoded and converts it with UTF-8.
        /// </summary>
        public static byte[] CreatPostData(List<KeyValuePair<string, string>> parameter, Encoding encoding)
        {
            StringBuilder content = new StringBuilder();
            byte[] postdata = null;
            if (parameter != null)
            {
                foreach (var item in parameter)
                {
                    content.Append(string.Format(FORMATSTR1, Encode(item.Key, encoding), Encode(item.Value, encoding)));
                }
            }
            if (content.Length != 0)
            {
                // Drops the final '&' left by FORMATSTR1. The length check keeps Remove from
                // running on an empty builder.
                content = content.Remove(content.Length - 1, 1);
            }

            if (encoding == null) encoding = Encoding.UTF8;

            postdata = encoding.GetBytes(content.ToString());

            return postdata;
        }


        /// <summary>
        /// Enumerating a NameValueCollection yields its keys, and the indexer returns all values of
        /// a key joined with commas. So Add("k","1") followed by Add("k","2") sends one pair k
        /// whose value is "1,2", encoded.
        /// </summary>
        public static byte[] CreatPostData(NameValueCollection parameter, Encoding encoding)
        {
            StringBuilder content = new StringBuilder();
            byte[] postdata = null;
            if (parameter != null)
            {
                foreach (var item in parameter)
                {
                    content.Append(string.Format(FORMATSTR1, Encode(item.ToString(), encoding), Encode(parameter[item.ToString()], encoding)));
                }
            }
            if (content.Length != 0)
            {
                content = content.Remove(content.Length - 1, 1);
            }

            if (encoding == null) encoding = Encoding.UTF8;

            postdata = encoding.GetBytes(content.ToString());

            return postdata;
        }

        /// <summary>
        /// Sets the content type and length, then writes the whole body. It must run after the
        /// request is created and before GetResponse. postdata must not be null; an empty array
        /// sends an empty body. The default content type suits CreatPostData output, and the JSON
        /// path passes its own.
        /// </summary>
        public static void SetRequestForPost(HttpWebRequest request, byte[] postdata, Uri uri,string contentType="application/x-www-form-urlencoded")
        {
            request.ContentType = contentType;
            request.ContentLength = postdata.Length;

            try
            {
                //请求Stream阶段属于网络IO问题，所以用异常处理.
                using (Stream requstStream = request.GetRequestStream())
                {
                    requstStream.Write(postdata, 0, postdata.Length);
                }
            }
            catch (WebException wex)
            {
                // Each entry is the current time directly followed by the message, then the URI,
                // then a separator line. Each logging block in this class locks the same interned
                // string literal, so entries from different threads do not interleave.
                if (isRecordExceptionLocation)
                {
                    //记录错误方式1
                    lock ("log")
                    {
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + wex.Message + "\r\n" + uri.ToString() + "\r\n");
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                    }
                }
                throw wex;
            }
            catch (Exception ex)
            {
                if (isRecordExceptionLocation)
                {
                    //记录错误方式1
                    lock ("log")
                    {
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + ex.Message + "\r\n" + uri.ToString() + "\r\n");
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                    }
                }
                throw ex;
            }

        }

        /// <summary>
        /// Http请求
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="cookieStr"></param>
        /// <returns></returns>
        public static string DoRequest(string Url, string cookieStr)
        {
            // Fetches a URL directly: no semaphore slot, no CookieContainer, no logging, and the
            // fixed 900000 ms timeout rather than DEFAULTTIMEOUT. The cookie string goes out
            // unchanged as the Cookie header, for example "a=1; b=2", and is left off when null or
            // empty.
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(Url);
            httpRequest.Timeout = 900000;
            httpRequest.UserAgent = agent;
            if (!string.IsNullOrEmpty(cookieStr))
            {
                httpRequest.Headers.Add(HttpRequestHeader.Cookie, cookieStr);
            }
            // A network error, timeout or error status goes to the caller, not back as the page.
            WebResponse Res = httpRequest.GetResponse();
            // The body is always read as UTF-8, whatever charset the server states.
            StreamReader sr = new StreamReader(Res.GetResponseStream(), Encoding.UTF8);
            string result = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            Res.Close();
            return result;
        }

        /// <summary>
        /// Loads the page in a PhantomJS-driven crawler and waits until the element found by
        /// byLoadedElement is displayed. It then passes the driver to SuccessCallback after a
        /// further 2000 ms pause. It takes a slot on the URL's host semaphore, but the finally
        /// gives the slot back as soon as Start returns its task.
        /// </summary>
        public static Task<bool> RequestWebServerForWait(string url,By byLoadedElement,Action<PhantomJSDriver> SuccessCallback,int timeout=10000)
        {
            Semaphore semaphoreResource = CreateSemaphoreResource(new Uri(url));

            try
            {
                HighCrawler crawler = new HighCrawler();//一定要初始化
                // The handlers only write progress and errors to the console.
                crawler.OnStart += (s, e) =>
                {
                    Console.WriteLine(@"爬虫开始抓取地址：" + e.Uri.ToString());
                };
                crawler.OnError += (s, e) =>
                {
                    Console.WriteLine(@"爬虫出现错误：" + e.Uri.ToString() + ",异常信息" + e.Exception.ToString());
                };
                crawler.OnCompleted += (s, e) =>
                {
                    // Pauses 2000 ms before the callback; a null callback is skipped.
                    Thread.Sleep(2000);
                    if (SuccessCallback != null)
                    {
                        SuccessCallback(e.Driver);
                    }
                };
              
                Operation cc = new Operation();
                cc.Action = (PhantomJSDriver x) => { };
                cc.Condition = (x) =>
                {
                    // FindElement throws NoSuchElementException when the element is not in the
                    // page yet, instead of returning null. Only a found element reports its
                    // Displayed flag.
                    IWebElement _vcode_img = x.FindElement(byLoadedElement);
                    return _vcode_img.Displayed;
                };
                cc.timeout = timeout;
               return  crawler.Start(new Uri(url), null, cc);
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while building and starting the crawler are logged here.
                // Failures that the returned task reports later are not seen by this catch.
                if (isRecordExceptionLocation)
                {
                    lock ("log")
                    {
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + ex.Message + "\r\n" + url.ToString() + "\r\n");
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                    }
                }
                throw ex;
            }
            finally
            {
                semaphoreResource.Release();
            }
        }
      
        /// <summary>
        /// Stores the reply's Set-Cookie header under the final response URI. With no such header,
        /// SetCookies receives null and throws, and the empty catch turns that into a no-op.
        /// Malformed cookies are dropped the same way.
        /// </summary>
        private static void SaveCookie(CookieContainer cookieContainer, HttpWebResponse response)
        {
            if (cookieContainer != null)
            {
                try
                {
                    cookieContainer.SetCookies(response.ResponseUri, response.Headers[HttpResponseHeader.SetCookie]);
                }
                catch { }
            }
        }

        /// <summary>
        /// When logging is on, writes the page and then a line with its URI to a new file, creating
        /// the directory if needed. The name is the host with dots turned into underscores plus a
        /// timestamp; host a.b.c gives a_b_c, then digits, then .html. File.WriteAllText
        /// overwrites, so two saves with the same name keep only the last.
        /// </summary>
        private static void SaveHtml(Uri uri, string html)
        {
            if (isRecordExceptionLocation)
            {
                //记录抓取HTML
                if (!Directory.Exists(pageSourceCodeRecordHtmlPath))
                    Directory.CreateDirectory(pageSourceCodeRecordHtmlPath);
                //主机名中的点替换成下划线
                File.WriteAllText(pageSourceCodeRecordHtmlPath + "\\" + uri.Host.Replace('.', '_') + DateTime.Now.ToString("yyyyMMddhhmmssms") + ".html", html + "\r\n" + uri.ToString());
            }
        }

        /// <summary>
        /// response.ContentEncoding is the Content-Encoding header, not a charset. When it is
        /// empty, the charset is taken from Content-Type. When no name is found, or
        /// Encoding.GetEncoding does not know it, the caller's encoding is used.
        /// </summary>
        private static string GetHtml(Encoding encoding, HttpWebResponse response, byte[] buffer)
        {
            //从buffer读出字符串，修正HEAD中声明的编码与实际不符时强制以UTF-8转码的错误。
            string res = "";

            Encoding resEncoding;
            //从HttpHead header 读出编码格式
            string responseEncodingString = response.ContentEncoding;

            // responseEncodingString为null原因分析:
            // response.ContentEncoding出现了null值 
            // 是由于服务器未返回Content-Encoding Header。
            // Apache在Server端的httpd.conf配置错误可能是最常见的原因了。
            // 如果错误配置deflate方式，则会直接导致浏览器无法正确解析数据。
            // 上述产生的错误已经非常难查，幸好,C#中可以忽略。
            // 出现null值，要强制设置一下，但如果直接强制为null，客户端会自动尝试检测Content-Type中的编码方式。
            // 会尝试从Content-Type中寻找，找不到的话，会自动尝试在HTML头中寻找Charset.
            // 如果出现这种情况，我们可以指定服务器返回Content-Type中加入Charset,这样ContentEncoding便可自动识别
            // 但一点很不幸的是，C#无法从HEAD头前部的信息中，让WebServer回调时指定Charset.你无法保证Servr先输出Head信息，follow RFC的server，会都返回header.
            // 但我们不能保证,如果不是RFC规范的response,则body部分，会正常解析
            // 如果无法从Content-Type中解析出编码方式，则使用调用方传入的编码。

            if (string.IsNullOrEmpty(responseEncodingString))
            {
                //自己尝试从Content-Type中探测一次。
                string ct = response.ContentType;

                string[] contentTypeInfos;
                // Only a Content-Type with exactly two ';' parts is examined. Example: "text/html;
                // charset=gbk" splits into "text/html" and " charset=gbk", then on '=' into "
                // charset" and "gbk", giving gbk. "text/html" alone, or a type with a third
                // parameter, leaves the name empty.
                contentTypeInfos = ct.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (contentTypeInfos != null && contentTypeInfos.Length == 2)
                {
                    string Charset = contentTypeInfos[1];
                    string[] keyvalues;
                    keyvalues = Charset.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (keyvalues != null && keyvalues.Length == 2)
                    {
                        responseEncodingString = keyvalues[1];
                    }
                }
            }


            try
            {
                // Throws for an empty or unknown name, a compression name such as gzip, or a
                // quoted name, and the catch then falls back to the caller's encoding. That
                // fallback must not be null.
                resEncoding = Encoding.GetEncoding(responseEncodingString);
            }
            catch
            {
                resEncoding = encoding;

            }



            //解码buffer为解析后的 字符串html
            res = resEncoding.GetString(buffer);

            return res;
        }

        /// <summary>
        /// Sends the request and returns the response, or logs and rethrows.
        /// HttpWebRequest.GetResponse throws WebException for timeouts, connection failures and 4xx
        /// or 5xx status codes. Callers therefore treat a normal return, which is never null, as a
        /// usable response.
        /// </summary>
        private static HttpWebResponse CreateResponse(Uri uri, HttpWebRequest request)
        {
            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException wex)
            {
                if (isRecordExceptionLocation)
                {
                    //记录错误方式1
                    lock ("log")
                    {
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + wex.Message + "\r\n" + uri.ToString() + "\r\n");
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                    }
                }
                throw wex;
            }
            catch (Exception ex)
            {
                if (isRecordExceptionLocation)
                {
                    //记录错误方式1
                    lock ("log")
                    {
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + ex.Message + "\r\n" + uri.ToString() + "\r\n");
                        System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                    }
                }
                throw ex;
            }

            return response;
        }

        /// <summary>
        /// Reads the whole body in 1024-byte chunks. If reading stops partway, or the stream cannot
        /// be opened, the error is logged and rethrown.
        /// </summary>
        private static byte[] GetResponseByte(Uri uri, HttpWebResponse response)
        {
            byte[] buffer = new byte[1024];
            int len = 0;
            using (MemoryStream memStream = new MemoryStream())
            {
                try
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        do
                        {
                            // The pause makes a body read in full 1024-byte chunks cost at least
                            // 10 ms per KB. That is about one second for 100 KB, plus one more
                            // pause before the final zero-length read.
                            Thread.Sleep(10);//避免CPU占用过高的情况发生
                            // Read may return fewer bytes than asked. Only len bytes are copied,
                            // and 0 marks the end of the body.
                            len = stream.Read(buffer, 0, buffer.Length);
                            if (len > 0)
                            {
                                memStream.Write(buffer, 0, len);
                            }
                        } while (len > 0);
                    }
                }
                catch (Exception ex)
                {
                    if (isRecordExceptionLocation)
                    {
                        lock ("log")
                        {
                            System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, DateTime.Now.ToString() + ex.Message + "\r\n" + uri.ToString() + "\r\n");
                            System.IO.File.AppendAllText(pageSourceCodeRecordExceptionPath, "------------------------------------------------------------------------------\r\n");
                        }
                    }
                    throw ex;
                }

                memStream.Position = 0;
                // ToArray copies the stream's whole contents, so the result is exactly the body
                // length, not a multiple of 1024.
                buffer = memStream.ToArray();
            }

            return buffer;
        }

        /// <summary>
        /// Turns the collection into key/value pairs and reuses the list version. parameter must
        /// not be null, since it is enumerated directly. A repeated key becomes one pair holding
        /// its comma-joined values.
        /// </summary>
        private static Uri GetMethodQueryString(Uri uri, NameValueCollection parameter, Encoding encoding)
        {
            List<KeyValuePair<string, string>> _parameter = new List<KeyValuePair<string, string>>();
            foreach (var item in parameter)
            {
                _parameter.Add(new KeyValuePair<string, string>(item.ToString(), parameter[item.ToString()]));
            }

            return GetMethodQueryString(uri, _parameter, encoding);
        }

        /// <summary>
        /// Appends the encoded pairs to any query the URI already has. Example: with ?x=9 and pairs
        /// (a,1),(b,2), FORMATSTR2 builds "?x=9&amp;a=1&amp;b=2". With no query, FORMATSTR1 builds
        /// "a=1&amp;b=2&amp;". A null or empty list returns the URI with its query unchanged.
        /// </summary>
        private static Uri GetMethodQueryString(Uri uri, List<KeyValuePair<string, string>> parameter, Encoding encoding)
        {
            string strFORMAT = string.Empty;
            UriBuilder uriBuilder = new UriBuilder(uri);

            string query = string.Empty;
            if (string.IsNullOrEmpty(uriBuilder.Query))
            {
                strFORMAT = FORMATSTR1;
            }
            else
            {
                strFORMAT = FORMATSTR2;
            }
            query = uriBuilder.Query;
            if (parameter != null)
            {
                foreach (var item in parameter)
                {
                    query += string.Format(strFORMAT, Encode(item.Key, encoding), Encode(item.Value, encoding));
                }
            }
            // UriBuilder.Query returns the query with its leading '?', and on .NET Framework the
            // Query setter adds its own. Trimming the '?' prevents "??", and trimming the end
            // removes the extra '&' that FORMATSTR1 leaves.
            query = query.TrimEnd('&').TrimStart('?');
            uriBuilder.Query = query;
            uri = uriBuilder.Uri;

            return uri;
        }
        #endregion


    }
}
