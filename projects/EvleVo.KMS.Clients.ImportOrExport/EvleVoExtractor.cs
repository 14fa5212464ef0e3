/*
 * Implements both the import and export interfaces over the Bibliography model, but offers no
 * working conversion. The file-based Import and Export both throw NotSupportedException, and the
 * explicit text extractor returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EvleVo的Extractor
    /// </summary>
    public class EvleVoExtractor : IImport, IExport
    {

        #region 实现接口中的Bibliography
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="isClipboard"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IImport reference. The context argument is ignored.
        /// </summary>
        List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            return new List<Ixririo.EvleVo.Model.Bibliography>(); 
        }

        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
