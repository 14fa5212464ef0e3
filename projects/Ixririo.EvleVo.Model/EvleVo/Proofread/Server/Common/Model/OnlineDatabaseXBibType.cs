namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 在线数据库类型
    /// </summary>
    public class OnlineDatabaseXBibType
    {
        /// <summary>
        /// 检索处理程序的主键
        /// </summary>
        public int DatabasePocessprogramID { get; set; }
        /// <summary>
        /// 检索的参考文献类型
        /// </summary>
        public string BibTypeSupported { get; set; }
        /// <summary>
        /// 检索的语言
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Suquence { get; set; }
    }
}
