using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 文内编号顺序样式（上标）
    /// </summary>
    [Serializable]
    public class InTextCodedOrder
    {
        /// <summary>
        /// 以上标的形式出现
        /// </summary>
        public bool UseSuperScript { get; set; }
        /// <summary>
        /// 使用方括号[]
        /// </summary>
        public bool UseQuareBracket { get; set; }
        /// <summary>
        /// 方括号位置类型（是否[]在上标内）
        /// </summary>
        public BracketType UserBracketType { get; set; }
        /// <summary>
        /// 引用格式类型
        /// </summary>
        public NumberFormat NumberFormatType { get; set; }
        /// <summary>
        /// 引用次数
        /// </summary>
        public int CitationNumber { get; set; }

        /// <summary>
        /// Defaults to square brackets at the Middle position; superscript stays off and the number
        /// format keeps its enum default until set.
        /// </summary>
        public InTextCodedOrder()
        {
            UseQuareBracket = true;
            UserBracketType = BracketType.Middle;
        }
    }
}
