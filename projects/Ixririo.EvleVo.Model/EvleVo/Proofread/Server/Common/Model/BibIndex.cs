namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 校验时使用的文献片断
    /// </summary>
    public struct BibIndex
    {
        /// <summary>
        /// 返回文献编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 记录的标题字段索引值
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 完整文献下载地址
        /// </summary>
        public string ExportUrl { get; set; }
        /// <summary>
        /// 文献的详细信息地址
        /// </summary>
        public string DetailUrl { get; set; }
        /// <summary>
        /// 用于排次的关键字
        /// </summary>
        public string Key { get { return ExportUrl + Id ?? ""; } }
    }
}
