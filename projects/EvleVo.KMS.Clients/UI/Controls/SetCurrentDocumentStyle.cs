/*
 * Callback signature that passes the DocumentStyle to make current.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SetCurrentDocumentStyle(DocumentStyle documentStyle);
}
