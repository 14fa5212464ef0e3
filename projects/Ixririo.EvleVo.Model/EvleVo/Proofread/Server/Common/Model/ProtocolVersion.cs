/*
 * Byte-sized protocol version codes: V1 is 0 and UnknownVersion is 0xff.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
    public enum ProtocolVersion : byte
    {
        V1=0,
        UnknownVersion = 0xff
    }
}
