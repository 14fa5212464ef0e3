namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 国标对应ISO语言类型
    /// </summary>
    public class GBXISO
    {
        /// <summary>
        /// 国标语言名称(中文)
        /// </summary>
        public string ISOLanguageName { get; set; }

        /// <summary>
        ///国标语言名称(英文)
        /// </summary>
        public string ISOLanguageNameEn { get; set; }

        /// <summary>
        ///GBT4008-2008 简称
        /// </summary>
        public string GBT40082_B { get; set; }

        /// <summary>
        ///GBT4008-2008 全称
        /// </summary>
        public string GBT40082_T { get; set; }

        /// <summary>
        ///ISO639_2 规范
        /// </summary>
        public string ISO639_2 { get; set; }

        /// <summary>
        ///ISO639_3 规范
        /// </summary>
        public string ISO639_3 { get; set; }
    }
}
