/*
 * Serializable record pairing a Guid identifier with a template string.
 */
using System;

namespace EvleVo.KMS.Clients
{
    [Serializable]
    public class ProofreadMapping
    {
        public Guid Id { get; set; }
        public string Templete { get; set; }
    }
}
