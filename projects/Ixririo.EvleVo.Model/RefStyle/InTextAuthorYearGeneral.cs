namespace Ixririo.EvleVo.Model.RefStyle
{
    using System;
    using Ixririo.EvleVo.Model;

    /// <summary>
    /// 文内著者-出版年模式适用参考文献样式的通用配置
    /// </summary>
    [Serializable]
    public class InTextAuthorYearGeneral
    {
        /// <summary>
        /// 同一著者和同一出版年的文献注录时如何区分
        /// </summary>
        public SameAuthorYearAppedSuffix SameAuthorYearAppendSuffix { get; set; }

        /// <summary>
        /// 同时出现多个文献时的文献之间的分割符：例如（Smith,2006,Ding,2007）
        /// </summary>
        public string MutilRefSeparater { get; set; }
    }
}
