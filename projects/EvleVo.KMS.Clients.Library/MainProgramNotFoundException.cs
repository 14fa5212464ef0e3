using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 主程序进程未找到异常。
    /// </summary>
    public class MainProgramNotFoundException : ApplicationException
    {
        /// <summary>
        /// 初始化主程序进程未找到异常。
        /// </summary>
        public MainProgramNotFoundException()
        {
        }
    }
}
