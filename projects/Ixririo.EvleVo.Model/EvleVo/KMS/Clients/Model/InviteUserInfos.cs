using System;
using System.Drawing;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Display row for an invited user. Operation holds a Bitmap image of the management action,
    /// which makes this class unsuited to XML serialization.
    /// </summary>
    public class InviteUserInfos
    {
        /// <summary>
        ///邀请用户的ID
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        ///邀请用户的账号
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        ///邀请用户的真实姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        ///邀请用户的Email
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        ///邀请用户的Unit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        ///邀请用户的管理行为图片
        /// </summary>
        public Bitmap Operation { get; set; }

        /// <summary>
        /// Position of the row; nothing here enforces an order or uniqueness.
        /// </summary>
        public int Index { get; set; }
    }
}
