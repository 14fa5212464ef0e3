/*
 * Declares an import that returns parsed bibliographies and also hands back a list of Note arrays
 * through an out parameter.
 */
using System.Collections.Generic;
using System.Text;
using Ixririo.EvleVo.Model;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// 导入并解析笔记,用于界面上的参考文献导入
    /// </summary>
    public interface IImportWithNote
    {
        List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath, bool isClipboard, System.Text.Encoding encoding, out List<Note[]> noteList);
    }
}
