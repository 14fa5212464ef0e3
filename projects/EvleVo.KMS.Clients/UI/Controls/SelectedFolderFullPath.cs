/*
 * Callback signature that returns the selected folder's full path as a string.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate string SelectedFolderFullPath();
}
