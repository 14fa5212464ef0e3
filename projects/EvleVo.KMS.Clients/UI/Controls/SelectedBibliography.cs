using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 当前选中节点下文献数据源发生变化的代理方法模板
    /// </summary>
    /// <param name="bibliography"></param>
    /// <returns></returns>
    public delegate Bibliography SelectedBibliography(Bibliography bibliography);
}
