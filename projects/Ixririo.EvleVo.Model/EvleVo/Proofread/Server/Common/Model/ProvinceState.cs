namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 省市自治区
    /// </summary>
    public class ProvinceState
    {
        /// <summary>
        /// 省市自治区ID
        /// </summary>
        public int ProvinceID { get; set; }
        /// <summary>
        /// 所属国家的ID
        /// </summary>
        public int CountryIDBelongTo { get; set; }
        /// <summary>
        /// 中文名
        /// </summary>
        public string ProvinceChineseName { get; set; }
        /// <summary>
        /// 英文名
        /// </summary>
        public string ProvinceEnglishName { get; set; }
        /// <summary>
        /// 别称
        /// </summary>
        public string ProvinceAlias { get; set; }
        /// <summary>
        /// 是否是本国
        /// </summary>
        public bool IsSelf { get; set; }
    }
}
