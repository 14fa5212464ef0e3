using System.Collections.Generic;
using System.Text;
using Ixririo.EvleVo.Model;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// 导入转换类
    /// </summary>
    public interface IImport
    {
        /// <summary>
        /// 把类型文件导入字符信息转换成Bibliography类型
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="isClipboard">是否为剪切板读取信息</param>
        /// <returns>Bibliography集合</returns>
        List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath, bool isClipboard, System.Text.Encoding encoding);
        /// <summary>
        /// 提取全文
        /// </summary>
        /// <param name="context">全文</param>
        /// <returns></returns>
        List<Bibliography> Extractor(string context);
    }
}
