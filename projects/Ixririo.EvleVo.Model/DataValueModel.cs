using System;
using Ixririo.EvleVo.Model.Synchronization;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// Carries the edited html, a value handed on as an object, and a tip type telling the caller
    /// what came back.
    /// </summary>
    [Serializable]
	public class DataValueModel
    {
        /// <summary>
        /// 原始编辑后数据(html)
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// 传递数据(String)
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 返回标记
        /// </summary>
        public ReturnTipType TipType { get; set; }
    }
}
