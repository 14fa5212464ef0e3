using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 分享标记位
    /// </summary>
    [Flags]
    public enum EnumItemStatus
    {
     /// <summary>
     /// 未分享
     /// </summary>
        None = 0x0000,
        /// <summary>
        /// 已读
        /// </summary>
        Readed = 0x0001,
        /// <summary>
        /// 收藏
        /// </summary>
        Favorite = 0x0002,
    }

}
