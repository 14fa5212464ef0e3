using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Bits combine. For example, Attachment|Url is 5.
    /// </summary>
    [Serializable]
    [Flags]
    public enum BibliographyStatusFlag
    {
        None = 0,
        /// <summary>
        /// 附件(全文)
        /// </summary>
        Attachment = 1,
        /// <summary>
        /// 笔记(批注)
        /// </summary>
        Note = 2,
        /// <summary>
        /// 互联网链接
        /// </summary>
        Url = 4,
        /// <summary>
        /// 网站全文
        /// </summary>
        Fulltext = 8,
        FullTextMay = 16,
        LocalLink = 32,
        NoFile = 64,
        NotDownload = 128
    }
}
