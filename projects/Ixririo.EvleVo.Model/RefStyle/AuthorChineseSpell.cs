using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 作者作者中文拼音格式参数
    /// </summary>
    [Serializable]
    public class AuthorChineseSpell
    {
        /// <summary>
        /// 姓大小写
        /// </summary>
        public NameCapAndAbbre FamilyNameCase { get; set; }

        /// <summary>
        /// 中间名大小写
        /// </summary>
        public NameCapAndAbbre MiddleNameCase { get; set; }

        /// <summary>
        /// 名大小写
        /// </summary>
        public NameCapAndAbbre NameCase { get; set; }

        /// <summary>
        /// 中间名/名连接后缀
        /// </summary>
        public MiddleNameAndNameSeparator NameSeparator { get; set; }

        /// <summary>
        /// 作者间分隔符
        /// </summary>
        public string Separator { get; set; }
    }

}
