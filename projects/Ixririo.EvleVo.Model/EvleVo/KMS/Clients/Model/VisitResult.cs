namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 网页访问请求的状态枚举
    /// 指示网页访问的成功与否和失败的原因
    /// </summary>
    public enum VisitResult
    {
        /// <summary>
        /// 网页可访问 
        /// </summary>
        Available,
        /// <summary>
        /// IIS服务器错误   
        /// </summary>
        ServerError,
        /// <summary>
        /// 无法链接的服务器
        /// </summary>
        NotLinkServer,
        /// <summary>
        /// 未找到合适的页面 
        /// </summary>
        NotFind
    }
}
