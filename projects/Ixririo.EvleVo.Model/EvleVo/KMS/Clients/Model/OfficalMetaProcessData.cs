/*
 * Records, for one bibliography, a database name and address, a VisitResult state, a result text
 * and when the record was made.
 */
using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    public class OfficalMetaProcessData
    {
        public string DatabaseName { get; set; }
        public string DatabaseUrl { get; set; }
        public VisitResult State { get; set; }
        public DateTime DateCreated { get; set; }
        public Guid BibliographyId { get; set; }
        public string ReultState { get; set; }
    }
}
