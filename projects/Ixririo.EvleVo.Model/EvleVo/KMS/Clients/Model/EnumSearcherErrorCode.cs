namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Success reuses the HTTP 200 code. Errors are small codes 1..6 written out of order. The
    /// leading zeros do not make them octal in C#.
    /// </summary>
    public enum EnumSearcherErrorCode
    {
        /// <summary>
        /// 系统满足并执行了客户端（浏览器）的请求。
        /// </summary>
        Sucess = 200,


        /// <summary>
        /// 无法匹配
        /// </summary>
        NoRecode = 001,

        ///<summary>
        /// 服务器端出现内部错误。
        /// </summary>
        ServerInnerError = 003,


        ///这将代表由于网络原因导致的爬行异常。
        ///<summary>
        /// 网络错误
        /// </summary>
        NetworkError = 004,



        ///<summary>
        /// 网站拒绝访问客户端请求。
        /// </summary>

        AccessDenied = 002,

        ///<summary>
        /// 爬行超时
        /// </summary>
        NetwordTimeout = 005,

        /// <summary>
        /// 资源分析出问题
        /// </summary>
        ResolverError = 006
    }
}
