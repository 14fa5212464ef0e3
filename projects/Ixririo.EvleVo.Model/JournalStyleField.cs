/*
 * Plain record with a Guid id, a name and a JournalFieldFatherID Guid; no attributes or checks
 * apply.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    public class JournalStyleField
    {
        public Guid JournalFieldID
        {
            get ;
            set ;
        }
        public string JournalFieldName
        {
            get;
            set;
        }

        public Guid JournalFieldFatherID
        {
            get;
            set;
        }
    }
}
