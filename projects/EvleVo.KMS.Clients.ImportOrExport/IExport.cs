using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// 导出转换类
    /// </summary>
    public interface IExport
    {
        /// <summary>
        /// 把文献集合转成文件
        /// </summary>
        /// <param name="data">要导出的文献集合</param>
        /// <param name="filePath">导出路径，有导出路径就往文件中写</param>
        /// <param name="isBorad">有导出路径时则无效，Boolean值为false时往粘贴板中写</param>
        /// <returns>转执行成功标识</returns>
        bool Export(List<Bibliography> data, string filePath, bool isBorad);
    }
}
