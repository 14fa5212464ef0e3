/*
 * Plain serializable tag record: a Guid id, a name, a user Guid and an integer Frequency, stored
 * as given with no checks.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class BibTag
    {
        public Guid TagId
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public Guid UserId
        {
            get;
            set;
        }
        public int Frequency
        {
            get;
            set;
        }
    }
}
