/*
 * Callback signature with no parameters and no result, marking the end of bibliography folder
 * loading.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void EndLoadBibliographiesFolder();
}
