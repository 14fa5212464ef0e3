/*
 * Callback signature with no parameters and no result, for choosing a shared bibliography.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void ChooseShareBibliography();
}
