/*
 * Predicate signature with no parameters, answering whether a root bibliography node applies.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate bool IsBibliographyRootNote();
}
