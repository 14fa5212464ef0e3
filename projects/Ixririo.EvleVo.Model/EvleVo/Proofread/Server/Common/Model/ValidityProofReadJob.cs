/*
 * Describes a proofreading job by its number, its creation time, and the submitting user's Guid
 * and IP string.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    public class ValidityProofReadJob
    {
        public int JobNumber { get; set; }
        public DateTime DateCreated { get; set; }
        public Guid UserID { get; set; }
        public string UserIP { get; set; }
    }
}
