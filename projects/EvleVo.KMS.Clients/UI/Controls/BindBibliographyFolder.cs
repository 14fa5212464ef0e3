/*
 * Callback signature with no parameters and no result, for binding bibliography folders.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void BindBibliographyFolder();
}
