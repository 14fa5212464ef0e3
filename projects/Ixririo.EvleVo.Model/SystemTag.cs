/*
 * Serializable pairing of a tag id with a group id, and nothing more.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class SystemTag
    {
        public Guid TagId { get; set; }
        public Guid GroupId { get; set; }
    }
}
