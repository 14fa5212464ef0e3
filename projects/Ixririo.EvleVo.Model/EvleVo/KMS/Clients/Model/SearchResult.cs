namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 封装一条检索信息
    /// </summary>
    public class SearchResult
    {
        /// <summary>
        /// 检索题名
        /// </summary>
        public virtual string Title { get; set; }
        /// <summary>
        /// 检索定位地址
        /// </summary>
        public virtual string Url { get; set; }
    }
}
