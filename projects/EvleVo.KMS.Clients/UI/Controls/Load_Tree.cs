/*
 * Callback signature that loads a tree according to a TreeStatus value.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void Load_Tree(TreeStatus treeStatus);
}
