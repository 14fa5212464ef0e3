/*
 * Callback signature with one flag controlling removal of a full-file tab.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void RemoveTabFullFile(bool isRemove);
}
