using System;

namespace EvleVo.KMS.Clients
{
    ///<summary>
    /// 解析URL格式错误异常。
    ///</summary> 
    public class UrlFormatException : Exception
    {
        ///<summary>
        /// 使用指定错误信息初始化类的新实例。 
        /// 参数：
        /// message:对出现错误的解释。
        ///</summary> 
        public UrlFormatException(string message)
            : base(message)
        {
        }
    }
}
