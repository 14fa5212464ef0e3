/*
 * Sends a parameter set to the server as one HTTP POST and wraps the reply in an
 * NFHTTPClientResponse. ConvertParametersToBytes encodes the parameters into a line-based text
 * body, while the operation type and protocol version travel as the OPTYPE and PROVER headers.
 * GetResponse stores the optional progress callback in a field that InnerGetResponse reads, so
 * each call sets or clears it before the shared send path runs.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using Ixririo.EvleVo.Model.Synchronization;

namespace EvleVo.KMS.Clients.HttpClient
{
    public class NFHTTPClientRequest : NFClientRequest
    {
        /// <summary>
        /// 将 NFParameters 内所有元素转换为字节流
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static byte[] ConvertParametersToBytes(NFParameters parameters)
        {
            // Each parameter becomes one line "IsBinaryData:Base64(ASCII name):Base64(value)".
            // Base64 never contains ':', so ConvertBytesToParameters can split each line into
            // exactly three parts; for example, text parameter "id" with value 1 becomes
            // "False:aWQ=:MQ==". Binary values must be byte[], and text values are sent as the
            // UTF-8 bytes of ToString().
            byte[] paramBytes = null;
            if (parameters != null && parameters.Count != 0)
            {
                using (MemoryStream mStream = new MemoryStream())
                {
                    using (StreamWriter writer = new StreamWriter(mStream))
                    {
                        foreach (NFParameter parameter in parameters)
                        {
                            if (parameter.IsBinaryData)
                            {
                                writer.WriteLine(string.Format("{0}:{1}:{2}"
                                    , parameter.IsBinaryData.ToString()
                                    , Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(parameter.ParameterName))
                                    , Convert.ToBase64String(parameter.ParameterValue as byte[])
                                    ));
                            }
                            else
                            {
                                writer.WriteLine(string.Format("{0}:{1}:{2}"
                                   , parameter.IsBinaryData.ToString()
                                   , Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(parameter.ParameterName))
                                   , Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(parameter.ParameterValue.ToString()))
                                   ));
                            }
                        }
                        // Flush pushes the writer's buffered text into the memory stream before
                        // ToArray copies it; without it the last lines would be missing.
                        writer.Flush();
                        mStream.Position = 0;
                        paramBytes = mStream.ToArray();
                    }
                }
            }
            else
            {
                // A null or empty parameter set yields a zero-length body, so ContentLength
                // becomes 0.
                paramBytes = new byte[0];
            }
            return paramBytes;
        }

        /// <summary>
        /// 发起请求的 Request
        /// </summary>
        public HttpWebRequest Request { get; private set; }

        public NFHTTPClientRequest(string serverPath, int timeout)
        {
            this.Parameters = new NFParameters();
            this.Request = WebRequest.Create(serverPath) as HttpWebRequest;
            this.Request.Method = "POST";
            this.Request.Timeout = timeout;
        }

        public NFHTTPClientRequest(string serverPath)
        {
            this.Parameters = new NFParameters();
            this.Request = WebRequest.Create(serverPath) as HttpWebRequest;
            this.Request.Method = "POST";
        }

        public NFHTTPClientRequest(int timeout)
        {
            this.Parameters = new NFParameters();
            // Without a path, the URI comes from
            // Configuration.Application.ServiceUris.Synchronization.
            this.Request = WebRequest.Create(Configuration.Application.ServiceUris.Synchronization) as HttpWebRequest;
            this.Request.Method = "POST";
            this.Request.Timeout = timeout;
        }

        public NFHTTPClientRequest()
        {
            this.Parameters = new NFParameters();
            this.Request = WebRequest.Create(Configuration.Application.ServiceUris.Synchronization) as HttpWebRequest;
            this.Request.Method = "POST";
        }

        public override NFClientResponse GetResponse()
        {
            // Clears any callback left from an earlier call, so InnerGetResponse builds a response
            // without progress reporting.
            this._notification = null;
            return InnerGetResponse();
        }

        private ResponseReadNotificationHandle _notification;
        public override NFClientResponse GetResponse(ResponseReadNotificationHandle notification)
        {
            this._notification = notification;
            return InnerGetResponse();
        }

        private NFClientResponse InnerGetResponse()
        {
            byte[] buffer = NFHTTPClientRequest.ConvertParametersToBytes(this.Parameters);
            // ContentLength and the headers must be set before GetRequestStream, because
            // HttpWebRequest rejects changes once the request stream has been obtained.
            this.Request.ContentLength = buffer.Length;
            // OPTYPE and PROVER carry the enum member names as text, such as the name of
            // OperationType.SendClickException.
            this.Request.Headers.Add("OPTYPE", this.OperationType.ToString());
            this.Request.Headers.Add("PROVER", this.ProtocolVersion.ToString());

            NFHTTPClientResponse response;
            Stream reqStream = this.Request.GetRequestStream();
            reqStream.Write(buffer, 0, buffer.Length);
            // The body is fully written before GetResponse sends the request and waits for the
            // reply. The callback, if any, is passed on so that progress is reported while the
            // reply body is read.
            HttpWebResponse webResponse = this.Request.GetResponse() as HttpWebResponse;
            if (this._notification == null)
            {
                response = new NFHTTPClientResponse(webResponse);
            }
            else
            {
                response = new NFHTTPClientResponse(webResponse, this._notification);
            }

            return response;
        }




    }
}
