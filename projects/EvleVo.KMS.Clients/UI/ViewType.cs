namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// 显示方式
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// 主页
        /// </summary>
        HomeView = 0,

        /// <summary>
        /// 全文页
        /// </summary>
        FullTextView = 1,

        /// <summary>
        /// 默认方式知识卡片页
        /// </summary>
        DefaultKnowledgeCard = 2,

        /// <summary>
        ///  知识卡片页
        /// </summary>
        KnowledgeCard = 3,

        /// <summary>
        /// 文献获取初始页
        /// </summary>
        LiteratureGainStart = 4,

        /// <summary>
        /// 文献获取
        /// </summary>
        LiteratureGain = 5
    }
}
