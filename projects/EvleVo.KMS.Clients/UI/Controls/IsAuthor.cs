/*
 * Predicate signature with no parameters, answering an author check with a bool.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate bool IsAuthor();
}
