/*
 * Holds a range of integers from Start to End. The one-argument constructor makes a range holding
 * a single value.
 */
namespace EvleVo.KMS.Clients
{
    public class UnicodeZone
    {
        public int Start { get; private set; }

        public int End { get; private set; }

        public UnicodeZone(int start)
        {
            Start = start;
            End = start;
        }

        public UnicodeZone(int start, int end)
        {
            Start = start;
            End = end;
        }
    }
}
