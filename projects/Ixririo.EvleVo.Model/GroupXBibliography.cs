/*
 * Pairs one group id with one bibliography id, linking the two records.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    public class GroupXBibliography
    {
        public Guid GroupId { get; set; }

        public Guid BibliographyId { get; set; }
    }
}
