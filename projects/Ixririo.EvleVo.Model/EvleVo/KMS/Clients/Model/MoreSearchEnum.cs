namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Bit values that can be ORed, but the enum lacks [Flags], so ToString will not list combined
    /// names.
    /// </summary>
    public enum MoreSearchEnum
    {
        /// <summary>
        /// 默认为题名检索
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// 题名
        /// </summary>
        Title = 0x0001,
        /// <summary>
        /// 作者
        /// </summary>
        Author = 0x0002,
        /// <summary>
        /// 文献源
        /// </summary>
        Media = 0x0004,
        /// <summary>
        /// 作者单位
        /// </summary>
        Affiliation = 0x0008,
    }
}
