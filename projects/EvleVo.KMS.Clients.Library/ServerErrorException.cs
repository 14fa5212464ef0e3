/*
 * Exception type for failed exchanges with the synchronization server. It carries the ServerStatus
 * alongside the usual message and inner exception, and every constructor sets Status.
 */
using System;
using Ixririo.EvleVo.Model.Synchronization;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 与同步服务器通信的异常类
    /// </summary>
    public class ServerErrorException : ApplicationException
    {
        /// <summary>
        /// Read-only outside the class; the constructor sets it once.
        /// </summary>
        public ServerStatus Status { get; private set; }

        public ServerErrorException(ServerStatus status)
        {
            this.Status = status;
        }

        public ServerErrorException(ServerStatus status,string message)
            :base(message)
        {
            this.Status = status;
        }

        public ServerErrorException(ServerStatus status, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Status = status;
        }
    }
}
