using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 本地已统计人数
    /// </summary>
    public class LocalSearched
    {
        /// <summary>
        /// Sets only the id; the other members keep their defaults, and the arrays stay null.
        /// </summary>
        public LocalSearched(Guid guid)
        {
            this.LocalSearchedId = guid;
        }
        /// <summary>
        /// Parameterless constructor leaves LocalSearchedId as Guid.Empty.
        /// </summary>
        public LocalSearched() { }
        /// <summary>
        /// 标识主键
        /// </summary>
        public Guid LocalSearchedId { get; set; }

      /// <summary>
        /// 保存时间
        /// </summary>
        public DateTime SaveTime { get; set; }

        /// <summary>
        /// 文献是否保存
        /// </summary>
        public bool IsSave { get; set; }

        /// <summary>
        /// 用户所拥有的库名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 检索的项
        /// </summary>
        public string[] SearchFields { get; set; }

        /// <summary>
        /// 检索方式 and or not
        /// </summary>
        public string[] SearchType { get; set; }

        /// <summary>
        /// 检索时间
        /// </summary>
        public DateTime SearchTime { get; set; }
    }
}
