using System.Net;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 通用的内外网服务请求处理接口
    /// </summary>
    public interface IOperationProcess
    {
        /// <summary>
        /// 处理请求的方法
        /// </summary>
        /// <param name="Request">客户端请求对象</param>
        /// <param name="Response">服务器响应对象</param>
        void Process(HttpListenerRequest Request, HttpListenerResponse Response);
    }
}
