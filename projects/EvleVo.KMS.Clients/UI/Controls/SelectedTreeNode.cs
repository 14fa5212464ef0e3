using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 选中节点
    /// </summary>
    public delegate TreeNode SelectedTreeNode();
}
