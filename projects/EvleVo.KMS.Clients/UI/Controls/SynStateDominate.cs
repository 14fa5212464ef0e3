/*
 * Predicate signature that decides by synchronization direction and returns a bool.
 */
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate bool SynStateDominate(SynchronizeDirection synDirection);
}
