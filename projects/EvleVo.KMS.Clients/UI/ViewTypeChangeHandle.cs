using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// 窗体显示方式事件
    /// </summary>
    /// <param name="viewType"></param>
    public delegate void ViewTypeChangeHandle(ViewType viewType, ViewType newViewType);
}
