/*
 * Serializable holder of a journal's id and name plus two further Guid ids, with no mapping
 * attributes or logic.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class JournalStyle
    {
        public Guid JournalID { get; set; }
        public string JournalName { get; set; }
        public Guid JournalIncludeID { get; set; }
        public Guid JournalFieldID { get; set; }
    }
}
