/*
 * Factory and base contract for synchronization requests. Each CreateReqeust overload builds an
 * NFHTTPClientRequest, stamps it with the operation type and protocol version, and attaches a
 * parameter set that callers fill before calling GetResponse. Overloads without a server path
 * target the configured synchronization URI, and the timeout overload also sets the HTTP timeout.
 */
using Ixririo.EvleVo.Model.Synchronization;

namespace EvleVo.KMS.Clients.HttpClient
{
    public abstract class NFClientRequest
    {
        public abstract NFClientResponse GetResponse();

        /// <summary>
        /// The default ignores the progress callback and falls back to the parameterless overload;
        /// NFHTTPClientRequest overrides it to report read progress.
        /// </summary>
        public virtual NFClientResponse GetResponse(ResponseReadNotificationHandle notification)
        {
            return GetResponse();
        }

        /// <summary>
        /// 与传输文件相关的参数
        /// </summary>
        public NFParameters Parameters { get; set; }



        /// <summary>
        /// 使用的协议版本
        /// </summary>
        public ProtocolVersion ProtocolVersion { get; set; }

        /// <summary>
        /// 请求接收的操作类型
        /// </summary>
        public OperationType OperationType { get; set; }

        /// <summary>
        /// 创建请求对象
        /// </summary>
        /// <param name="serverPath"></param>
        /// <param name="version"></param>
        /// <param name="type"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static NFClientRequest CreateReqeust(string serverPath, ProtocolVersion version, OperationType type, NFParameters parameters)
        {
            // Uses the given server path. Unlike the timeout overload, no timeout is set here, so
            // the HttpWebRequest default applies.
            NFHTTPClientRequest request = new NFHTTPClientRequest(serverPath);
            request.OperationType = type;
            request.ProtocolVersion = version;
            request.Parameters = parameters;
            return request;
        }

        public static NFClientRequest CreateReqeust(ProtocolVersion version, OperationType type, NFParameters parameters)
        {
            NFHTTPClientRequest request = new NFHTTPClientRequest();
            request.OperationType = type;
            request.ProtocolVersion = version;
            request.Parameters = parameters;
            return request;
        }

        public static NFClientRequest CreateReqeust(ProtocolVersion version, OperationType type)
        {
            // Supplies an empty parameter set so callers can call request.Parameters.Add without a
            // null check.
            return CreateReqeust(version, type, new NFParameters());
        }

        public static NFClientRequest CreateReqeust(string serverPath, ProtocolVersion version, OperationType type)
        {
            return CreateReqeust(serverPath, version, type, new NFParameters());
        }

        public static NFClientRequest CreateReqeust(ProtocolVersion version, OperationType type, int timeOut)
        {
            // timeOut goes to HttpWebRequest.Timeout, which counts milliseconds.
            NFHTTPClientRequest request = new NFHTTPClientRequest(timeOut);
            request.OperationType = type;
            request.ProtocolVersion = version;
            request.Parameters = new NFParameters();
            return request;
        }




    }
}
