using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 程序中断异常。
    /// </summary>
    public class DisruptionException : ApplicationException
    {
        /// <summary>
        /// 使用默认信息初始化一个新的程序中断异常的实例。
        /// </summary>
        public DisruptionException()
            : base("主程序启动失败。")
        {
        }

        /// <summary>
        /// 使用指定错误消息初始化一个新的程序中断异常的实例。
        /// </summary>
        /// <param name="message">指定错误消息。</param>
        public DisruptionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 使用指定错误消息和对导致此异常的内部异常的引用来初始化 DisruptionException 类的新实例。
        /// </summary>
        /// <param name="message">指定错误消息。</param>
        /// <param name="innerException">导致此异常的内部异常。</param>
        public DisruptionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
