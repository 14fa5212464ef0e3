using System;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// Each instance describes one in-text citation marker by its raw text and its start and end
    /// index. The ids it cites are kept together in one string.
    /// </summary>
    public class IntextBibData
    {
        /// <summary>
        /// 校对ID
        /// </summary>
        public Guid ProofReadId { get; set; }

        /// <summary>
        /// 文献标记的开始索引
        /// </summary>
        public int InTextBibStartLocation { get; set; }
        /// <summary>
        /// 文献标记的结束索引
        /// </summary>
        public int InTextBibEndLocation { get; set; }
        /// <summary>
        /// 文献标记
        /// </summary>
        public string RawIntextBib { get; set; }

        /// <summary>
        /// 文献标记ID集合
        /// </summary>
        public string IntextBibIDSet { get; set; }
    }
}
