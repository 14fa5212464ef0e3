using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 备选方案实体
    /// </summary>
    [Serializable]
    public class ShowModel
    {
        /// <summary>
        /// 备选方案文献ID
        /// </summary>
        public Guid BibId { get; set; }

        /// <summary>
        /// 页码文本
        /// </summary>
        public string PageText { get; set; }

        /// <summary>
        /// 是否显示作者
        /// </summary>
        public bool IsShowAuthor { get; set; }

        /// <summary>
        /// 是否显示年
        /// </summary>
        public bool IsShowYear { get; set; }

        /// <summary>
        /// 是否显示页码范围
        /// </summary>
        public bool IsShowPageScope { get; set; }
    }
}
