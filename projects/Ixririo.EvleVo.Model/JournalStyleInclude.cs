/*
 * Pairs a journal include id with its name, using plain properties that carry no mapping
 * attributes.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    public class JournalStyleInclude
    {
        public Guid JournalIncludeID { get; set; }
        public string  JournalIncludeName { get; set; }
    }
}
