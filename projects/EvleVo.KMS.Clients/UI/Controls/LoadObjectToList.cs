/*
 * Callback signature that passes one untyped object to load into a list.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void LoadObjectToList(object value);
}
