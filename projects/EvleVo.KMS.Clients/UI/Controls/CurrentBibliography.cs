/*
 * Callback signature that returns the current Bibliography on demand.
 */
using EvleVo.KMS.Clients.Model;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate Bibliography CurrentBibliography();
}
