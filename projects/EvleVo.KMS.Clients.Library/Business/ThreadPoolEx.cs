/*
 * Reports whether the thread pool currently has no free worker threads or no free completion-port
 * threads.
 */
using System.Threading;
namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 线程池扩展类
    /// </summary>
    public static class ThreadPoolEx
    {
        /// <summary>
        /// 判断线程池是否已满
        /// </summary>
        /// <returns></returns>
        public static bool IsThreadPoolFull()
        {
            int maxNum = 0; int avaliableNum = 0;
            // GetAvailableThreads fills worker threads first and completion-port threads second,
            // so maxNum receives the completion-port count.
            ThreadPool.GetAvailableThreads(out avaliableNum, out maxNum);
            return avaliableNum == 0 || maxNum == 0;
        }
    }
}
