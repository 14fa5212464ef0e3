namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 国家
    /// </summary>
    public class Country
    {
        /// <summary>
        /// 国家ID 
        /// </summary>
        public int CountryID { get; set; }
        /// <summary>
        /// 中文国家名
        /// </summary>
        public string CountryChineseStandardName { get; set; }
        /// <summary>
        /// 英文国家名
        /// </summary>
        public string CountryEnglishStandardName { get; set; }
        /// <summary>
        /// 国家别称
        /// </summary>
        public string CountryAlias { get; set; }
        /// <summary>
        /// 是否本国
        /// </summary>
        public bool IsSelf { get; set; }
    }
}
