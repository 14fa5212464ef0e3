using EvleVo.KMS.Clients;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 选择按钮索引变更时执行的处理方法
    /// </summary>
    //newIndex为变更后的序号，oldIndex为变更前的序号
    public delegate void SelectButtonIndexChange(int newIndex, int oldIndex);
}
