using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 取消操作
    /// </summary>
    public class OperationCancelingEventArgs:EventArgs
    {
        /// <summary>
        /// 是否取消
        /// </summary>
        public bool Cancel { get; set; }
        /// <summary>
        /// 实例化OperationCancelingEventArgs类
        /// </summary>
        public OperationCancelingEventArgs()
        {
            // Cancellation is the default, so a handler must set Cancel to false for the operation
            // to go ahead.
            this.Cancel = true;
        }
    }
}
