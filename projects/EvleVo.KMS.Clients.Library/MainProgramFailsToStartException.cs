using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 主程序启动失败异常。
    /// </summary>
    public class MainProgramFailsToStartException : ApplicationException
    {
        /// <summary>
        /// 使用默认信息初始化一个新主程序启动失败异常的实例。
        /// </summary>
        public MainProgramFailsToStartException()
            : base("主程序启动失败。")
        {
        }

        /// <summary>
        /// 使用指定错误消息初始化一个新主程序启动失败异常的实例。
        /// </summary>
        /// <param name="message">指定的错误消息。</param>
        public MainProgramFailsToStartException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 使用指定错误消息和对导致此异常的内部异常的引用来初始化 MainProgramFailsToStartException 类的新实例。
        /// </summary>
        /// <param name="message">指定的错误消息。</param>
        /// <param name="innerException">导致此异常的内部异常。</param>
        public MainProgramFailsToStartException(string message, Exception innerException)
            :base(message, innerException)
        {

        }
    }
}
