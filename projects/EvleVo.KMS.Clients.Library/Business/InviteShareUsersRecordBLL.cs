/*
 * Reads invitation data for groups and users. The two static stores are bound to whichever user is
 * current when the type is first initialized, and they keep that binding for the life of the
 * process. Group invitations come from the local store; only when that returns nothing does the
 * code ask InviteProcess for them. GetInviteUserInfosByUser builds an InviteUserInfos from
 * server-side user details fetched through SynchronizeProcess with the current session id.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 操作   邀请用户表
    /// </summary>
        public class InviteShareUsersRecordBLL
        {
            static PhysicalData<InviteUserInfos> InviteUserInfosDAL = PhysicalData<InviteUserInfos>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
            static PhysicalData<InviteInfos> InviteInfosDAL = PhysicalData<InviteInfos>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
            SynchronizeProcess SynchronizeProcess = new SynchronizeProcess();
            InviteProcess temp_InviteProcess = new InviteProcess();
       
        /// <summary>
        /// 获取 组 邀请所有用户的信息 
        /// </summary>
        public List<InviteInfos> GetInviteInfos(Guid groupId)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(InviteInfos), "GroupId", groupId, MatchMode.Equals));
            List<InviteInfos> list = InviteInfosDAL.SelectItemSetByQueryTerms(query,new SortOrder());
            // An empty local result falls back to InviteProcess. A non-empty local list is
            // returned as is, even if it is incomplete.
            if (list.Count == 0)
            {
                list = temp_InviteProcess.GetInviteInfoBaseGroup(groupId);

            }
            return list;
        }

        /// <summary>
        /// 根据邀请表ID 获取 邀请表信息  
        /// </summary>
        /// <param name="InviteID">邀请表ID</param>
        public InviteInfos GetInviteInfosByInviteID(Guid InviteID)
        {
            if (InviteID == Guid.Empty)
            {
                // The empty GUID is rejected with ArgumentNullException.
                throw new ArgumentNullException("InviteID");
            }
            return InviteInfosDAL.SelectItemByItemId(InviteID); 
        }


        /// <summary>
        /// 根据用户ID 获取 邀请表信息  
        /// </summary>
        /// <param name="UserId">用户ID</param>
        public InviteUserInfos GetInviteUserInfosByUserID(Guid UserId)
        {
            if (UserId == Guid.Empty)
            {
                throw new ArgumentNullException("UserId");
            }
            ///这个地方获取精细的用户数据
            return InviteUserInfosDAL.SelectItemByItemId(UserId);
        }

        public InviteUserInfos GetInviteUserInfosByUser(Guid UserId)
        {
            if (UserId == Guid.Empty)
            {
                throw new ArgumentNullException("UserId");
            }
            // Fetched through SynchronizeProcess using the current session id, not read from the
            // local InviteUserInfos store.
            Ixririo.EvleVo.Model.User users = SynchronizeProcess.GetUserBaseMessage(Configuration.UserContext.SessionId, UserId);
            InviteUserInfos user = new InviteUserInfos();
            // When no user comes back, an InviteUserInfos with default fields is returned rather
            // than null.
            if (users != null)
            {
                user.UserId = users.UserId;
                user.UserName = users.Username;
                user.RealName = users.FullName;
                user.Email = users.Email;
                user.Unit = users.Department;            
            }

            return user;
        }

    

    }
}
