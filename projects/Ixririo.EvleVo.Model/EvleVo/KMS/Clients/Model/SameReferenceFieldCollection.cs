using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 相同指引注集合
    /// </summary>
    public class SameReferenceFieldCollection
    {
        /// <summary>
        /// 文献ID
        /// </summary>
        public Guid BibliographyId
        { get; set; }
        /// <summary>
        /// 作者
        /// </summary>
        public string AuthorContext
        { get; set; }
        /// <summary>
        /// 年份
        /// </summary>
        public string Year
        { get; set; }
    }
}
