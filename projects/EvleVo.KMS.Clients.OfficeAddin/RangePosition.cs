/*
 * Holds a start and end integer pair marking a range's position.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    public struct RangePosition
    {
        // 范围位置开始
        public int Start { get; set; }
        // 范围位置结束
        public int End { get; set; }
    }
}
