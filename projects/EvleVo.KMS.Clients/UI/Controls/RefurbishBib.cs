/*
 * Callback signature that passes one Bibliography to refresh.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void RefurbishBib(Bibliography clientsBib);
}
