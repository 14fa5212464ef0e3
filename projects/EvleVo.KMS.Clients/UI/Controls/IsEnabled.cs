/*
 * Predicate signature with no parameters, reporting an enabled state as a bool.
 */
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate bool IsEnabled();
}
