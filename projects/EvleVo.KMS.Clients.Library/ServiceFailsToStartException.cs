using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Service启动失败异常。
    /// </summary>
    public class ServiceFailsToStartException : ApplicationException
    {
        /// <summary>
        /// 初始化Service启动失败异常的新实例。
        /// </summary>
        public ServiceFailsToStartException()
            : base("客户端服务启动失败。")
        {

        }

        /// <summary>
        /// 使用指定的错误消息初始化 ServiceFailsToStartException 类的新实例。
        /// </summary>
        /// <param name="message">显示给用户的错误消息。</param>
        public ServiceFailsToStartException(string message)
            : base(message)
        {

        }
    }
}
