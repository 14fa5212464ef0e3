using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// Result of checking one bibliography entry in a job: its metadata, official link and the
    /// databases visited.
    /// </summary>
    public class ProofReadResult
    {
        /// <summary>
        /// 任务
        /// </summary>
        public int JobNumber { get; set; }
        /// <summary>
        /// 参考文献 ID
        /// </summary>
        public Guid BibliographyID { get; set; }
        /// <summary>
        /// 参考文献的属性
        /// </summary>
        public string BibliographyMetadata { get; set; }
        /// <summary>
        /// 官方链接
        /// </summary>
        public string OfficialLink { get; set; }
        /// <summary>
        /// 校验的数据库链接
        /// </summary>
        public string DatabasesVisited { get; set; }
    }
}
