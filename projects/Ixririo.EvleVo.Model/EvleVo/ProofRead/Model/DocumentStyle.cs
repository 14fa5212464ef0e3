using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 当前文档信息
    /// </summary>
    [Serializable]
    public class DocumentStyle
    {
        /// <summary>
        /// 当前文档名。
        /// </summary>
        public string DocumentName { get; set; }
        /// <summary>
        /// 当前文档路径。
        /// </summary>
        public string DocumentPath { get; set; }
        /// <summary>
        /// 当前使用的样式。
        /// </summary>
        public string CurrentStyle { get; set; }
        /// <summary>
        /// 是否是当前文档。
        /// </summary>
        public bool IsCurrentDocument { get; set; }
        /// <summary>
        /// 在通用模板word中的句柄
        /// </summary>
        public string DocumentIntPtr { get; set; }
    }
}
