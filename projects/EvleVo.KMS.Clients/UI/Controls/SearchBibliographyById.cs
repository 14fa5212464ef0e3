/*
 * Callback signature that searches for a bibliography by its Guid identifier.
 */
using System;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SearchBibliographyById(Guid bibliographyId);
}
