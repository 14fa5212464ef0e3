/*
 * Callback signature for creating a note for a Bibliography, with optional extra arguments.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    public delegate void CreateNoteHandle(Bibliography bibliography, params object[] objs);
}
