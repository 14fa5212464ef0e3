/*
 * Plain data holder for a lower-level server, with a Guid identifier, a display name and an
 * integer threshold field.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 下级服务器
    /// </summary>
    public class ChildServer
    {
        public Guid ChildServerID { get; set; }
        public string ChildServerName { get; set; }
        /// <summary>
        /// 达到某个门限值扣钱
        /// </summary>
        public int WithHoldFiled { get; set; }
    }
}
