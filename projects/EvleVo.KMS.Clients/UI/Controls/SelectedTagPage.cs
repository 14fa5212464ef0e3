/*
 * Callback signature that passes a string value together with the current Bibliography.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SelectedTagPage(string value, Bibliography currentBibliography);
}
