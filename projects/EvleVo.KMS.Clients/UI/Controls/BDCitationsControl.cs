using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The citations page of the reference details.</summary>
    public class BDCitationsControl : UserControl
    {
    }
}
