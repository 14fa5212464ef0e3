/*
 * Plain holder for one invitation, with no mapping attributes, combining stored data such as the
 * inviting and invited user ids, group, state and timestamps with display-ready values: user and
 * real names, a status text and the Accept and Refuse bitmaps.
 */
using System;
using System.Drawing;

namespace Ixririo.EvleVo.Model
{
    public class InviteInfos
    {
        /// <summary>
        /// InviteUserId is the sender and InviteeUserId the receiver; the Invite and Invitee name
        /// properties below follow the same split.
        /// </summary>
        public Guid InviteID { get; set; }
        public Guid InviteUserId { get; set; }
        public Guid InviteeUserId { get; set; }
        public Guid GroupId { get; set; }
        public InviteType InviteType { get; set; }
        public string Email { get; set; }
        public DateTime InviteTime { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public AcceptState State { get; set; }
        public bool ReadState { get; set; }
        public DateTime Timestamp { get; set; }
        public int Index { get; set; }
        public Bitmap Accept { get; set; }
        public Bitmap Refuse { get; set; }
        public string ShowState { get; set; }
        public string ShowName { get; set; }
        public string InviteUserName { get; set; }
        public string InviteRealName { get; set; }
        public string InviteeUserName { get; set; }
        public string InviteeRealName { get; set; }
        public string InviteShowName { get; set; }
        public string InvitedShowName { get; set; }
        public Guid SystemMessageID { get; set; }

		/// <summary>
		/// 版本
		/// </summary>
		public long Version { get; set; }

		/// <summary>
		/// 可能的目标对象ID，如PushMessageID
		/// </summary>
		public Guid RelateData { get; set; }
    }
}
