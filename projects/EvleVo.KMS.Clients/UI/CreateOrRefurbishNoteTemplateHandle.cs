/*
 * Callback signature that passes a NoteTemplate plus any number of extra arguments.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    public delegate void CreateOrRefurbishNoteTemplateHandle(NoteTemplate noteTemplate, params object[] objs);
}
