namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// This fits in one byte. default(ProtocolVersion) is V1, not UnknownVersion, because V1 is 0.
    /// </summary>
    public enum ProtocolVersion : byte
    {
        V1=(byte)0,
        UnknownVersion = (byte)0xff
    }
}
