/*
 * Callback signature that passes the Bibliography a note is inserted for.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void InsertNote(Bibliography bibliography);
}
