using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 文献未找到异常。
    /// </summary>
    public class BibliographyNotFoundException:ApplicationException
    {
        /// <summary>
        /// 初始化文献未找到异常。
        /// </summary>
        public BibliographyNotFoundException():base()
        {
        }
    }
}
