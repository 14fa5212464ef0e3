namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Init=1 and SimpleSearch=2 are implicit. MoreResult=3 is listed after AdvSearch=4, so
    /// ordering the declarations does not order the values.
    /// </summary>
    public enum EnumSearcherOpertionType
    {
        None,
        /// <summary>
        /// 初始化
        /// </summary>
        Init,
        /// <summary>
        /// 简单检索
        /// </summary>
        SimpleSearch,
        /// <summary>
        /// 高级检索
        /// </summary>
        AdvSearch = 4,
        /// <summary>
        /// 获取下一记录
        /// </summary>
        MoreResult = 3
    }
}
