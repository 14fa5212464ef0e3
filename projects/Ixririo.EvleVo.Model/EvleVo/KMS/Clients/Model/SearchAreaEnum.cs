namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Powers of two beside All=0, but no [Flags] attribute. Author|Title is 3.
    /// </summary>
    public enum SearchAreaEnum
    {
        /// <summary>
        ///  搜索全部
        /// </summary>
        All= 0,
        /// <summary>
        /// 作者搜索匹配
        /// </summary>
        Author=1,        
        /// <summary>
        /// 标题搜索匹配
        /// </summary>
        Title=2,
        /// <summary>
        /// 文献源搜索
        /// </summary>
        Source=4
    }
}
