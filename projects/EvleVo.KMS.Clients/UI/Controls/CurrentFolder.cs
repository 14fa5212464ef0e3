/*
 * Callback signature that returns the current Folder from the shared model.
 */
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate Folder CurrentFolder();
}
