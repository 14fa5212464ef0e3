/*
 * Result shape of a synchronization call: status, raw body bytes and decoded parameters, set only
 * by derived classes through protected setters once the response is read.
 */
using Ixririo.EvleVo.Model.Synchronization;

namespace EvleVo.KMS.Clients.HttpClient
{
    public abstract class NFClientResponse
    {
        #region 响应结果属性
        /// <summary>
        /// 获取当前请求响应的状态代码
        /// </summary>
        public ServerStatus Status { get; protected set; }

        /// <summary>
        /// 获取当前请求的原始响应数据
        /// </summary>
        public byte[] Data { get; protected set; }

        /// <summary>
        /// 获取当前请求的响应结果参数
        /// </summary>
        public NFParameters Parameters { get; protected set; }
        #endregion

        protected NFClientResponse()
        {
        }
    }
}
