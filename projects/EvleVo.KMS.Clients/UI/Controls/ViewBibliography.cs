using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 查看当前文献
    /// </summary>
    /// <param name="bibliography"></param>
    public delegate void ViewBibliography(Bibliography bibliography);
}
