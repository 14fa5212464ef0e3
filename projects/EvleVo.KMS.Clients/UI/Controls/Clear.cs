/*
 * Callback signature for clearing, with no parameters and no return value.
 */
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void Clear();
}
