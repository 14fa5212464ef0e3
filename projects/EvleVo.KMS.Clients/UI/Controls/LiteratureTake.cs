namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 当前树形文献获取类型
    /// </summary>
    public enum LiteratureTake
    {
        /// <summary>
        /// 选中预警
        /// </summary>
        Alert = 0,
        /// <summary>
        /// 未设计预警
        /// </summary>
        NoSetAlert = 1,
        /// <summary>
        /// 选中使用数据库
        /// </summary>
        UsedDatabase = 2,
        /// <summary>
        /// 选中收藏数据库
        /// </summary>
        CollectionDatabase = 3,
        /// <summary>
        /// 选中全部数据库
        /// </summary>
        AllDatabase = 4,
        /// <summary>
        /// 选中预警分组
        /// </summary>
        AlertGroup = 5,
        /// <summary>
        /// 选中预警项
        /// </summary>
        AlertItem = 6,
        /// <summary>
        /// 选中使用过数据库项
        /// </summary>
        UsedDatabaseItem = 7,
        /// <summary>
        /// 选中收藏数据库项
        /// </summary>
        CollectionDatabaseItem = 8,
        /// <summary>
        /// 选中RSS源
        /// </summary>
        RSSSource = 9,
        /// <summary>
        /// 选中RSS源类型
        /// </summary>
        RSSSourceType = 10,
        /// <summary>
        /// RSS阅读文献模块
        /// </summary>
        Rss = 11,
        /// <summary>
        /// 选择未分组RSS文献
        /// </summary>
        RssNoGroup = 12,
        /// <summary>
        /// 选择订阅RSS文献
        /// </summary>
        RssDingYue = 13,
        /// <summary>
        /// 选择收藏RSS文献
        /// </summary>
        RssCollect = 14,
        /// <summary>
        /// RSS设置
        /// </summary>
        RssSetting = 15
    }
}
