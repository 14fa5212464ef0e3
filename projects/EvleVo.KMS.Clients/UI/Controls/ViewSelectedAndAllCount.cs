namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 样式列表选中的个数和总个数
    /// </summary>
    /// <param name="selectedCount"></param>
    /// <param name="allCount"></param>
    /// <param name="topSelectedIndex"></param>
    public delegate void ViewSelectedAndAllCount(int selectedCount, int allCount,int topSelectedIndex);
}
