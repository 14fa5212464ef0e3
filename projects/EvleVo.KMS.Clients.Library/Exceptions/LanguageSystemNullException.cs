using System;

namespace EvleVo.KMS.Clients.Exceptions
{
    /// <summary>
    /// 语言系统初始化异常
    /// </summary>
    public class LanguageSystemNullException : ArgumentNullException
    {
        /// <summary>
        /// 字段
        /// </summary>
        public string Field { get; set; }
        /// <summary>
        /// 语言名称字段
        /// </summary>
        public string LanguageName { get; set; }
    }
}
