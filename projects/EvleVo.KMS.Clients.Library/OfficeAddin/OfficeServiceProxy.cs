using System;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Addin程序启动时的添加委托处理程序
    /// </summary>
    [Serializable]
    public class OfficeServiceProxy
    {
        /// <summary>
        /// office插入批注处理程序
        /// </summary>
        public static InsertReferencesHandler OnInsertReferences { get; set; }

        /// <summary>
        /// opne中打开的文档的handle
        /// </summary>
        public static GetActiveDocumentWindowHandleHandler OnGetActiveDocumentWindowHandle { get; set; }

        /// <summary>
        /// 使用字节形式插入批注
        /// </summary>
        public static InsertReferencesStreamHandler OnInsertReferencesStream { get; set; }


        /// <summary>
        /// 获取打开文档的修订时间
        /// </summary>
        public static GetDateTimeOfActivedDocumentHandler OnGetDateTimeOfActivedDocument { get; set; }
    }
}
