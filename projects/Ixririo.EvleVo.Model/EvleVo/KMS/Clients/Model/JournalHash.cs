/*
 * Pairs a journal identifier with the journal's name.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    public class JournalHash
    {
        public Guid JournalID { get; set; }
        public string JournalName { get; set; }
    }
}
