using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 样式库 本来为ReferenceStyle，现临时改为General
    /// </summary>
    [Serializable]
    public class General
    {
        /// <summary>
        /// 参考文献样式名称
        /// </summary>
        public string StyleName { get; set; }
        /// <summary>
        /// 格式制定体制
        /// </summary>
        public ReferenceSystem RefSystem { get; set; }
        /// <summary>
        /// 样式的制定语种
        /// </summary>
        private LanguageSystem _StyleLanguage = new LanguageSystem();
        /// <summary>
        /// Starts with a new LanguageSystem rather than null.
        /// </summary>
        public LanguageSystem StyleLanguage { get { return _StyleLanguage; } set { _StyleLanguage = value; } }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 样式创建日期
        /// </summary>
        public DateTime CreateDateTime { get; set; }
        /// <summary>
        /// 样式最后更改日期
        /// </summary>
        public DateTime UpdatedDateTime { get; set; }
        /// <summary>
        /// 是否为多语种
        /// </summary>
        public bool IsMutilLanguage { get; set; }
        /// <summary>
        /// 是否为尾注
        /// </summary>
        public bool IsFootNote { get; set; }

        /// <summary>
        /// 作者姓名是否用拼音显示
        /// </summary>
        public bool AuthorNameIsChineseSpell { get; set; }

        /// <summary>
        /// 刊名APA缩写规则
        /// </summary>
        public string APAAbbreviations { get; set; }

        /// <summary>
        /// 刊名ISO4
        /// </summary>
        public string ISO4Abbreviations { get; set; }

        /// <summary>
        /// Journal name abbreviation kept alongside the APA and ISO4 ones.
        /// </summary>
        public string SCIAbbreviations { get; set; }

        /// <summary>
        /// 是否为类型的默认样式
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 样式类型。类型只对作者姓名简写做操作
        /// </summary>
        public StyleType Type { get; set; }
    }
}
