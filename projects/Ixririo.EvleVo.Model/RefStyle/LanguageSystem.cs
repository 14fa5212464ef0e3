using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 客户端软件支持的语言集合
    /// </summary>
    [Serializable]
    public class LanguageSystem
    {

        /// <summary>
        /// A public no-argument constructor is kept so serializers can create instances.
        /// </summary>
        public LanguageSystem()
        { }

        /// <summary>
        /// 客户端软件支持的语言名称
        /// </summary>
        public string LanguageName { get; set; }

        /// <summary>
        /// 语言的ISO标准名
        /// </summary>
        public string ISOLanguageName { get; set; }

        /// <summary>
        /// 客户端软件支持的语言是否可用 使用bool类型
        /// </summary>
        public bool IsAvailible { get; set; }


        /// <summary>
        /// 客户端软件支持的语言的默认状态 使用bool类型
        /// </summary>
        public bool IsDefaultLanguage { get; set; }
    }
}
