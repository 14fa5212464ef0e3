/*
 * Callback signature asking for a view of a given ViewType, built from a source object.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    public delegate void AddViewHandle(ViewType viewType, object source);
}
