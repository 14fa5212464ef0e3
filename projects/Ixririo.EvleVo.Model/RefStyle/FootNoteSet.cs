using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 文内编号顺序样式（尾注）
    /// </summary>
    [Serializable]
    public class FootNoteSet
    {
        /// <summary>
        /// 参考文献编号规则
        /// </summary>
        public RefNumberRule RefNumRule { get; set; }
        /// <summary>
        /// 重复引用文献的规则
        /// </summary>
        public FootNoteRepeatRule RefRepeatRule { get; set; }
    }
}
