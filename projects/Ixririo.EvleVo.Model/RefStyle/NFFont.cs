using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 后续扩展
    /// </summary>
    [Serializable]
    public class NFFont
    {
        /// <summary>
        /// 字体名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        public float Size { get; set; }
        /// <summary>
        /// 是否为上标
        /// </summary>
        public float SuperScript { get; set; }
        /// <summary>
        /// 是否为下标
        /// </summary>
        public float SubScript { get; set; }
        /// <summary>
        /// 是否粗体
        /// </summary>
        public float Bold { get; set; }
        /// <summary>
        /// 是否斜体
        /// </summary>
        public bool Italic { get; set; }
        /// <summary>
        /// 是否有下划线
        /// </summary>
        public bool UnderLine { get; set; }
        /// <summary>
        /// 字体对齐方式
        /// </summary>
        public Alignment Alignment { get; set; }
    }
}
