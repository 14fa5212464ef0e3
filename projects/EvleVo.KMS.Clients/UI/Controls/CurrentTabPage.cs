/*
 * Callback signature that returns the current WinForms TabPage on demand.
 */
using System.Windows.Forms;
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate TabPage CurrentTabPage();
}
